using System.Data.Entity;

namespace Jalmerel.Federation.Data.UserProfile.Providers.Sql.Entity
{
    /// <summary>
    /// UserProfileDataContext
    /// </summary>
    public class FederationUserProfileDataEntityClient : DbContext
    {
        /// <summary>
        /// Constructor to match connection string
        /// </summary>
        public FederationUserProfileDataEntityClient() : base("name=FederationUserProfileDataEntityClient")
        {
        }

        /// <summary>
        /// OnModelCreating
        /// </summary>
        /// <param name="modelBuilder">DbModelBuilder</param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // prevent automatic table modelling
            throw new System.Data.Entity.Infrastructure.UnintentionalCodeFirstException();
        }

        /// <summary>
        /// UserProfileData DbSet
        /// </summary>
        public DbSet<FederationUserProfileData> FederationUserProfileData { get; set; }
    }
}
