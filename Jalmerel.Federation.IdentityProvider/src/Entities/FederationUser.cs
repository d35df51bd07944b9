/*
 * Identity record passed over WCF, defaulting to an unauthenticated user named "Anonymus" with
 * empty CPR and FederationPid; the data contract serializer serializes only the four DataMember
 * properties.
 */
using System;
using System.Web;
using System.Runtime.Serialization;

namespace Jalmerel.Federation.IdentityProvider.Entities {
    [Serializable()]
    [DataContract()]
	public class FederationUser {

		public FederationUser() {
			this.Name = "Anonymus";
            this.CPR = string.Empty;
			this.IsAuthenticated = false;
            this.FederationPid = string.Empty;
		}

        [DataMember()]
		public string CPR { get; set; }
        [DataMember()]
	    public bool IsAuthenticated { get; set; }
        [DataMember()]
		public string Name { get; set; }
        [DataMember()]
        public string FederationPid { get; set; }
	}
}
