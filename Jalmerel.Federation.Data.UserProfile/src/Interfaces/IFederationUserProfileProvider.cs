namespace Jalmerel.Federation.Data.UserProfile.Interfaces
{
    /// <summary>
    /// User Profile Provider Interface
    /// </summary>
    public interface IFederationUserProfileProvider
    {

        /// <summary>
        /// Retrieves user profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile if found else null</returns>
        FederationUserProfile GetProfileFromPid(string externalPid);

        /// <summary>
        /// Creates new profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>New Profile</returns>
        FederationUserProfile CreateProfileFromPid(string externalPid);

        /// <summary>
        /// GetOrCreate profile from given Identity Server Pid
        /// </summary>
        /// <param name="externalPid">External Identiy Server Pid</param>
        /// <returns>Profile</returns>
        FederationUserProfile GetOrCreateProfileFromPid(string externalPid);
    }
}
