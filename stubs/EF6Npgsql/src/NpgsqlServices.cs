// Stand-in: a small EF6 provider for PostgreSQL, only what FederationUserProfileProviderSql needs
// (its FirstOrDefault query on ExternalPid and its insert); the SQL is run by Npgsql.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using Npgsql;

namespace EF6Npgsql
{
    /// <summary>
    /// Stand-in EF6 provider services, registered in the config under the invariant name "Npgsql":
    /// turns EF6's command trees into PostgreSQL commands of Npgsql.
    /// </summary>
    public class NpgsqlServices : DbProviderServices
    {
        /// <summary>
        /// The instance EF6 looks for on a provider type named in the config
        /// </summary>
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        /// <summary>
        /// Builds the Npgsql command, SQL and parameters, for a command tree
        /// </summary>
        /// <param name="providerManifest">Provider manifest</param>
        /// <param name="commandTree">The query or insert tree</param>
        /// <returns>Command definition</returns>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand command = NpgsqlFactory.Instance.CreateCommand();
            command.CommandText = new SqlBuilder(command).Build(commandTree);
            return CreateCommandDefinition(command);
        }

        /// <summary>
        /// The one manifest token there is
        /// </summary>
        /// <param name="connection">Connection</param>
        /// <returns>Manifest token</returns>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return NpgsqlManifest.Token;
        }

        /// <summary>
        /// The provider manifest: the store types text, uuid and timestamp
        /// </summary>
        /// <param name="manifestToken">Manifest token</param>
        /// <returns>Provider manifest</returns>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlManifest();
        }
    }
}
