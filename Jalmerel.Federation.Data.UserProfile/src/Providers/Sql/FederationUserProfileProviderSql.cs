/*
 * Maps an external identity pid to a stored profile through an Entity Framework context, opening
 * and disposing a new context on every call. Lookup returns null when no row matches, creation
 * inserts a row with a fresh GUID, and the combined method tries lookup first and falls back to
 * creation. Every result is built by converting the stored row's GUID into the profile's string
 * pid.
 */
using System;
using System.Linq;

using Jalmerel.Federation.Data.UserProfile.Interfaces;
using Jalmerel.Federation.Data.UserProfile.Providers.Sql.Entity;
using Jalmerel.Federation.Diagnostics;

namespace Jalmerel.Federation.Data.UserProfile.Providers.Sql
{
    /// <summary>
    /// Custom Sql Profile Provider
    /// </summary>
    public class FederationUserProfileProviderSql : IFederationUserProfileProvider
    {
        /// <summary>
        /// Retrieves user profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile if found else null</returns>
        public FederationUserProfile GetProfileFromPid(string externalPid)
        {
            FederationUserProfileData userData = null;
            using (FederationUserProfileDataEntityClient context = new FederationUserProfileDataEntityClient())
            {
                userData = context.FederationUserProfileData.FirstOrDefault(p => p.ExternalPid.Equals(externalPid));
            }

            // The in-memory Equals is an ordinal comparison, so a row the database matched but
            // whose stored id differs from the argument, for example only in letter case, is
            // reported as not found.
            if (userData != null && userData.ExternalPid.Equals(externalPid))
            {
                return ConvertDataToProfile(userData);
            }

            return null;
        }

        public FederationUserProfile CreateProfileFromPid(string externalPid)
        {
            FederationUserProfileData userData = null;
            try
            {
                using (FederationUserProfileDataEntityClient context = new FederationUserProfileDataEntityClient())
                {
                    // check if profile already exsit
                    userData = context.FederationUserProfileData.FirstOrDefault(p => p.ExternalPid.Equals(externalPid));
                    // An existing row is logged as an error but still returned below, so a
                    // duplicate create yields the existing profile rather than failing.
                    if (userData != null)
                    {
                        LogManager.Instance.Error(string.Format("Error creating profile from Pid: {0}, the profile already exist", externalPid), this);
                    }
                    else
                    {
                        userData = new FederationUserProfileData();
                        userData.ExternalPid = externalPid;
                        userData.FederationPid = Guid.NewGuid();
                        // Stored as local server time.
                        userData.Created = DateTime.Now;
                        context.FederationUserProfileData.Add(userData);
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown, so a blank or unsaved entity is never
                // returned.
                LogManager.Instance.Error(string.Format("Error creating profile from Pid: {0} \n {1}", externalPid, ex.ToString()), this);
                throw;
            }

            return ConvertDataToProfile(userData);
        }

        public FederationUserProfile GetOrCreateProfileFromPid(string externalPid)
        {
            FederationUserProfile profile = GetProfileFromPid(externalPid);

            if (profile != null)
            {
                return profile;
            }

            // Lookup and creation use separate contexts, so a row inserted by another caller in
            // between is caught by the duplicate check in the create method.
            return CreateProfileFromPid(externalPid);
        }

        public FederationUserProfile ConvertDataToProfile(FederationUserProfileData data)
        {
            FederationUserProfile profile = new FederationUserProfile();
            // A null GUID converts to an empty string; a set GUID gives its hyphenated
            // 36-character form.
            profile.FederationPid = data.FederationPid.ToString();
            return profile;
        }
    }
}
