using System;

namespace Jalmerel.Federation.Data.UserProfile.Providers.Sql.Entity
{
    /// <summary>
    /// UserProfileData Entity
    /// </summary>
    public class FederationUserProfileData
    {
        /// <summary>
        /// Federation Identity Server Userrid
        /// </summary>
        public string ExternalPid { get; set; }

        /// <summary>
        /// New Federation PID
        /// </summary>
        public Guid? FederationPid { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        public DateTime? Created { get; set; }
    }
}
