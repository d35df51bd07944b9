namespace Jalmerel.Federation.Data.UserProfile
{
    
    /// <summary>
    /// Federation User Profile
    /// </summary>
    public class FederationUserProfile
    {
        public FederationUserProfile()
        {
            // Start from an empty string rather than null so callers reading FederationPid never
            // get a null reference.
            FederationPid = string.Empty;
        }

        /// <summary>
        /// Federation User PID 
        /// </summary>
        public string FederationPid { get; set; }
    }
}
