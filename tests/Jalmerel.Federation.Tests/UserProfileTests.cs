/*
 * Checks the user profile providers: the Sql provider through FederationUserProfileFactory against
 * PostgreSQL, the Sql provider alone under a connection string aimed at port 1, the Xml provider's
 * file in App_Data and the Dummy provider. ReadConfigFirst runs when the module loads, before any
 * test. Rows counts table rows directly, so tests can check what the providers stored. NewPid
 * gives each test its own pid, so rows left from earlier runs do not match.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Jalmerel.Federation.Data.UserProfile;
using Jalmerel.Federation.Data.UserProfile.Providers;
using Jalmerel.Federation.Data.UserProfile.Providers.Sql;
using Jalmerel.Federation.Data.UserProfile.Providers.Sql.Entity;
using Xunit;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler recognises this attribute by its full name, so declaring it here lets
    /// [ModuleInitializer] below make ReadConfigFirst run when the test assembly's module is first
    /// loaded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// Profiles: the Sql provider through the factory against PostgreSQL (started by start.sh),
    /// the Xml provider's file and the Dummy provider's hash.
    /// </summary>
    public class UserProfileTests
    {
        /// <summary>
        /// Under Mono, once System.Web starts in the runner's AppDomain (HttpUtility, say), the config
        /// falls back to the runner's own file; so EF6 reads its connection string and providers first.
        /// </summary>
        [ModuleInitializer]
        internal static void ReadConfigFirst()
        {
            using (FederationUserProfileDataEntityClient context = new FederationUserProfileDataEntityClient())
            {
                // Reading Connection makes the context look up its connection string and provider
                // now.
                Assert.NotNull(context.Database.Connection);
            }
        }

        private static string NewPid()
        {
            // A new Guid per call keeps each test's pid apart from other tests and runs.
            return "test-" + Guid.NewGuid();
        }

        private static long Rows(string externalPid)
        {
            using (FederationUserProfileDataEntityClient context = new FederationUserProfileDataEntityClient())
            using (DbCommand command = context.Database.Connection.CreateCommand())
            {
                // Counts rows straight from the table, bypassing the providers, with the pid
                // passed as a parameter.
                command.CommandText = "SELECT count(*) FROM federation_user_profile_data WHERE external_pid = @pid";
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "pid";
                parameter.Value = externalPid;
                command.Parameters.Add(parameter);
                // ExecuteScalar needs an open connection; the using blocks close it again.
                command.Connection.Open();
                // PostgreSQL's count(*) is a bigint, which arrives as long.
                return (long)command.ExecuteScalar();
            }
        }

        [Fact]
        public void SqlGetOrCreateTwiceGivesOneRowAndOneGuid()
        {
            string pid = NewPid();
            string first = FederationUserProfileFactory.Instance.GetOrCreateProfileFromPid(pid).FederationPid;
            Assert.True(Guid.TryParse(first, out _));
            // A second GetOrCreate for the same pid returns the same Guid, and Rows then shows no
            // second row was inserted.
            Assert.Equal(first, FederationUserProfileFactory.Instance.GetOrCreateProfileFromPid(pid).FederationPid);
            Assert.Equal(1, Rows(pid));
        }

        [Fact]
        public void SqlGetOfUnknownPidIsNull()
        {
            // Get alone does not create a profile.
            Assert.Null(FederationUserProfileFactory.Instance.GetProfileFromPid(NewPid()));
        }

        [Fact]
        public void SqlCreateOfExistingPidLogsAndReturnsTheRow()
        {
            string pid = NewPid();
            string first = FederationUserProfileFactory.Instance.CreateProfileFromPid(pid).FederationPid;
            StringWriter log = new StringWriter();
            // The listener catches what the provider writes to Trace during the second Create; it
            // is removed in finally so later tests do not write into this log.
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Equal(first, FederationUserProfileFactory.Instance.CreateProfileFromPid(pid).FederationPid);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            // Creating an existing pid logs 'already exist' and returns the existing row rather
            // than adding one.
            Assert.Contains("already exist", log.ToString());
            Assert.Equal(1, Rows(pid));
        }

        [Fact]
        public void SqlCreateWithoutTheDatabaseIsAnError()
        {
            Assert.Equal("error", ConfiguredDomain.Run(pid =>
            {
                try
                {
                    return new FederationUserProfileProviderSql().CreateProfileFromPid(pid).FederationPid;
                }
                catch (Exception)
                {
                    return "error";
                }
            }, NewPid(), "connection:FederationUserProfileDataEntityClient=metadata=res://Jalmerel.Federation.Data.UserProfile/FederationUserProfileData.csdl|res://Jalmerel.Federation.Data.UserProfile/FederationUserProfileData.ssdl|res://Jalmerel.Federation.Data.UserProfile/FederationUserProfileData.msl;provider=Npgsql;provider connection string=\"Host=127.0.0.1;Port=1;Database=federation;Username=federation;Password=federation\""));
        }

        [Fact]
        public void XmlFileKeepsTheHashAndFindsThePidAgain()
        {
            string dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            // The provider writes its file into App_Data under the base directory, so the folder
            // is made first.
            Directory.CreateDirectory(dataFolder);
            string pid = NewPid();
            string first = new FederationUserProfileProviderXml().GetOrCreateProfileFromPid(pid).FederationPid;
            Assert.True(Guid.TryParse(first, out _));
            string file = File.ReadAllText(Path.Combine(dataFolder, "FederationUserProfileProviderXml.xml"));
            Assert.Contains(first, file);
            // The file holds the Guid but not the pid itself.
            Assert.DoesNotContain(pid, file);
            // A new provider instance finds the pid again, so the lookup goes through the file.
            Assert.Equal(first, new FederationUserProfileProviderXml().GetProfileFromPid(pid).FederationPid);
        }

        [Fact]
        public void XmlFileThatCannotBeReadIsAnError()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "FederationUserProfileProviderXml.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // A root element that is never closed makes the file unreadable as XML; the file is
            // deleted in finally so the next Xml test starts without one.
            File.WriteAllText(file, "<ProfileList>");
            try
            {
                Assert.ThrowsAny<XmlException>(() => new FederationUserProfileProviderXml().GetOrCreateProfileFromPid(NewPid()));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DummyGivesTheSame40HexIdForTheSamePid()
        {
            string id = new FederationUserProfileProviderDummy().GetOrCreateProfileFromPid("dummy-pid").FederationPid;
            // The id is exactly 40 lowercase hex characters.
            Assert.Matches("^[0-9a-f]{40}$", id);
            // A separate instance gives the same id for the same pid.
            Assert.Equal(id, new FederationUserProfileProviderDummy().GetProfileFromPid("dummy-pid").FederationPid);
        }
    }
}
