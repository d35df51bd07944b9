using System;
using System.Security.Cryptography;
using System.Text;
using Jalmerel.Federation.Data.UserProfile.Interfaces;

namespace Jalmerel.Federation.Data.UserProfile.Providers
{
    /// <summary>
    /// Keeps no state: every call hashes the external id afresh, so get, create and get-or-create
    /// always return the same value for the same input.
    /// </summary>
    public class FederationUserProfileProviderDummy : IFederationUserProfileProvider
    {
        /// <summary>
        /// Retrieves user profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile if found else null</returns>
        public FederationUserProfile GetProfileFromPid(string externalPid)
        {
            return GenerateProfile(externalPid);
        }

        /// <summary>
        /// Creates new profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>New Profile</returns>
        public FederationUserProfile CreateProfileFromPid(string externalPid)
        {
            return GenerateProfile(externalPid);
        }

        /// <summary>
        /// GetOrCreate profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile</returns>
        public FederationUserProfile GetOrCreateProfileFromPid(string externalPid)
        {
            return GenerateProfile(externalPid);
        }

        /// <summary>
        /// Generate Profile with hashkey based 
        /// </summary>
        /// <param name="externalPid">External Pid</param>
        /// <returns>Profile</returns>
        private FederationUserProfile GenerateProfile(string externalPid)
        {
            FederationUserProfile profile = new FederationUserProfile();
            // The profile id is the hash itself, so the same external id always maps to the same
            // id, across restarts and across servers.
            profile.FederationPid = GenerateHashKey(externalPid);
            return profile;
        }

        #region Private Methods
        /// <summary>
        /// Generate Hash Key For Id
        /// </summary>
        /// <param name="strToHash">Text to Hash</param>
        /// <returns>Hash</returns>
        private String GenerateHashKey(String strToHash)
        {
            byte[] hashBytes = null;
            using (SHA1Managed shaM = new SHA1Managed())
            {
                // A null input throws here, because UTF8.GetBytes does not accept null.
                hashBytes = shaM.ComputeHash(Encoding.UTF8.GetBytes(strToHash));
            }

            // The capacity covers only half the final length, since each byte becomes two hex
            // digits and the builder grows as needed; SHA-1's 20 bytes give a 40-character string.
            StringBuilder ret = new StringBuilder(hashBytes.Length);

            for (int i = 0; i < hashBytes.Length; i++)
                ret.Append(hashBytes[i].ToString("x2"));

            return ret.ToString();
        }
        #endregion
    }
}
