using System;

namespace Jalmerel.Federation.IdentityProvider.Entities
{
    /// <summary>
    /// Represents a authentication context
    /// </summary>
    [Serializable]
    public class AuthenticationContext
    {
        #region Constructor

        /// <summary>
        /// Default constructor - initialized the properties
        /// </summary>
        public AuthenticationContext()
        {
            // Strings start empty rather than null, so error fields can be tested and joined
            // without null checks.
            Tag = null;
            Metadata = string.Empty;
            ErrorMessage = string.Empty;
            ErrorDescription = string.Empty;
            ErrorCode = string.Empty;
            Exception = null;
        }

        #endregion

        #region Metadata

        /// <summary>
        /// Used to store extended, provider specific metadata Context
        /// </summary>
        public string Metadata
        {
            get;
            set;
        }

        #endregion

        #region Tag

        /// <summary>
        /// Used to store an object for temerary needs.
        /// </summary>
        public object Tag
        {
            // The class is Serializable, so any object placed here must itself be serializable
            // when the context is serialized.
            get;
            set;
        }

        #endregion

        public string ErrorCode { get; set; }

        public string ErrorDescription { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Set together with the error strings when a provider fails; null means no exception was
        /// recorded.
        /// </summary>
        public Exception Exception { get; set; }

    }
}
