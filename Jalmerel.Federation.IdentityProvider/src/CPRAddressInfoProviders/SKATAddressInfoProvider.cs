/*
 * Looks up an address by CPR through a generated SOAP client and maps the reply into a
 * CPRAddressInfo. Credentials and the target environment are read from web app settings on every
 * call, and missing credentials throw before any network traffic. A failed or empty call returns
 * null, a negative ReturnCode returns an all-empty record, and a successful reply is copied field
 * by field with null or blank values turned into empty strings.
 */
using System;
using System.Web;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Interfaces;
using Jalmerel.Federation.IdentityProvider.SKATAddressInfoService;
using Jalmerel.Federation.Diagnostics;

namespace Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders {
	public class SKATAddressInfoProvider : ICPRAddressInfoProvider {

		public ICPRAddressInfo GetAddressInfo(string cpr) {
		    string username = GetAppSetting("SKATAddressInfoProvider.UserName", string.Empty);
		    string password = GetAppSetting("SKATAddressInfoProvider.Password", string.Empty);
            // An unset or empty setting yields "test". Only a value equal to "prod", ignoring
            // case, selects the production operation.
            string environment = GetAppSetting("SKATAddressInfoProvider.Environment", "test");
            AssertNotNullOrEmpty(username, "AppSetting: SKATAddressInfoProvider.UserName - was not defined");
            AssertNotNullOrEmpty(password, "AppSetting: SKATAddressInfoProvider.Password - was not defined");

		    // The credentials are set on the channel and also passed as operation arguments.
		    CPRSoapClient client = new CPRSoapClient();
            client.ClientCredentials.UserName.UserName = username;
            client.ClientCredentials.UserName.Password = password;
            CPRAdressInfo info = null;
		    try {
		        if (environment.ToLower() == "prod") {
                    info = client.GetCprAddressInfo(username, password, cpr);
		        } else {
                    info = client.GetCprAddressInfo_Test(username, password, cpr);
		        }
		        // If Close throws after the call succeeded, info is already set, so the catch
		        // aborts the channel but the reply is still mapped below.
		        client.Close();
		    } catch (Exception ex) {
		        // A faulted channel cannot be closed gracefully, so it is aborted. The exception
		        // is logged and swallowed, leaving info as it was.
		        client.Abort();
		    	var message = string.Format("Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders.SKATAddressInfoProvider was unable to call GetCprAddressInfo: {0}", ex.ToString());
		        LogManager.Instance.Error(message, this);
		    }

            if (info == null) {
                return null;
            } else if (info.ReturnCode < 0) {
                string message = string.Format("Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders.SKATAddressInfoProvider GetCprAddressInfo() Returned an error. ReturnCode: {0}, ErrorMessage: {1}", info.ReturnCode, info.ResultInfo);
                LogManager.Instance.Error(message,this);
                return new CPRAddressInfo();
            } 
            
             
            var result = new CPRAddressInfo();

			// CPR comes from the argument, not the reply. KOMNAVN is not copied, so it is resolved
			// from KOMKOD on first read.
			result.CPR = cpr;
			result.BNR = this.StringValueOrEmpty(info.BNR);
			result.HUSNR = this.StringValueOrEmpty(info.HUSNR);
			result.KOMKOD = this.StringValueOrEmpty(info.KOMKOD);
			result.POSTDISTTXT = this.StringValueOrEmpty(info.POSTDISTTXT);
			result.POSTNR = this.StringValueOrEmpty(info.POSTNR);
			result.VEJKOD = this.StringValueOrEmpty(info.VEJKOD);
			result.VEJNAVN = this.StringValueOrEmpty(info.VEJNAVN);
			result.ADR_EFTERNVN = this.StringValueOrEmpty(info.ADR_EFTERNVN);
			result.ADR_FORNVN = this.StringValueOrEmpty(info.ADR_FORNVN);
			result.CONVN = this.StringValueOrEmpty(info.CONVN);
			result.ETAGE = this.StringValueOrEmpty(info.ETAGE);
			result.LINIE1 = this.StringValueOrEmpty(info.LINIE1);
			result.LINIE2 = this.StringValueOrEmpty(info.LINIE2);
			result.LINIE3 = this.StringValueOrEmpty(info.LINIE3);
			result.LINIE4 = this.StringValueOrEmpty(info.LINIE4);
			result.LINIE5 = this.StringValueOrEmpty(info.LINIE5);
			result.SIDEDOER = this.StringValueOrEmpty(info.SIDEDOER);
			result.BYGDENAVN = this.StringValueOrEmpty(info.BYGDENAVN);
			return result;
		}
		  

        /// <summary>
        /// Null, empty and whitespace-only values such as "  " all become string.Empty; anything
        /// else passes through untrimmed.
        /// </summary>
        private string StringValueOrEmpty(string stringValue) {
		    if (!string.IsNullOrWhiteSpace(stringValue)) {
		        return stringValue;
		    }
		    return string.Empty;
		}

	    /// <summary>
	    /// Only null or empty fails; a whitespace-only credential passes.
	    /// </summary>
	    private void AssertNotNullOrEmpty(string value, string message) {
	        if (string.IsNullOrEmpty(value)) {
	            throw new ArgumentException(message);
	        }
	    }

	    /// <summary>
	    /// An empty setting is treated like a missing one, so both yield defaultValue.
	    /// </summary>
	    private string GetAppSetting(string key, string defaultValue) {
	        var val = System.Web.Configuration.WebConfigurationManager.AppSettings.Get(key);
	        if (string.IsNullOrEmpty(val)) {
	            return defaultValue;
	        } else {
	            return val;
	        }
	    }
	}
}
