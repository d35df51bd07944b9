/*
 * Resolves address information for a CPR string through a provider implementation that is created
 * by reflection on first use from the configured AddressInfoProviderType. The factory itself is a
 * singleton that implements the same interface, so callers go through Instance.GetAddressInfo and
 * never see the configured type. When an HTTP session exists, each result is kept in the session
 * under a key built from the CPR, so the configured provider is asked at most once per CPR per
 * session.
 */
using System;
using Jalmerel.Federation.IdentityProvider.Context;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Interfaces;
using System.Web;

namespace Jalmerel.Federation.IdentityProvider.Factories
{
    /// <summary>
    /// Represents a CPRAddressInfoFactory, that wraps the CPRAddressInfoProvider for the IdenityProvider
    /// </summary>
    public class CPRAddressInfoFactory : ICPRAddressInfoProvider
    {
        #region Instance

        private static CPRAddressInfoFactory instance = new CPRAddressInfoFactory();

        public static CPRAddressInfoFactory Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region CPRAddressInfoProvider

        private static ICPRAddressInfoProvider addressInfoProvider = null;

        /// <summary>
        /// The configured string is split on commas: part 0 is the type name and part 1 the
        /// assembly name, so "My.Type, My.Assembly" loads My.Type from My.Assembly, and any further
        /// parts are ignored. Without a comma the field stays null, and the load is tried again on
        /// the next access.
        /// </summary>
        private static ICPRAddressInfoProvider CPRAddressInfoProvider
        {
            get
            {
                if (addressInfoProvider == null)
                {
                    string[] assemblyInfo = IdentityProviderContext.Instance.ServiceConfiguration.AddressInfoProviderType.Split(',');
                    if (assemblyInfo.Length > 1)
                    {
                        addressInfoProvider = (ICPRAddressInfoProvider)Activator.CreateInstance(assemblyInfo[1].Trim(), assemblyInfo[0].Trim()).Unwrap();

                    }
                }
                return addressInfoProvider;
            }
        }

        #endregion

        #region ICPRAddressInfoProvider Members

        /// <summary>
        /// Gets an ICPRAddressInfo based on an cpr
        /// </summary>
        /// <param name="cpr"></param>
        /// <returns>A active ICPRAddressInfo or if non is found an empty ICPRAddressInfo</returns>
        public ICPRAddressInfo GetAddressInfo(string cpr)
        {
            string key = string.Format("Jalmerel.Federation.IdentityProvider.Factories.CPRAddressInfoFactory.CPRAddressInfo.{0}",cpr);
            ICPRAddressInfo ai = null;
            if (HttpContext.Current != null && HttpContext.Current.Session != null)
            {
                ai = (ICPRAddressInfo)HttpContext.Current.Session[key];
                if (ai == null)
                {
                    ai = CPRAddressInfoProvider.GetAddressInfo(cpr);
                    // An empty CPRAddressInfo is stored in place of a null result, so a CPR with
                    // no match is not looked up again in this session.
                    if (ai == null)
                    {
                        ai = new CPRAddressInfo();
                    }
                    HttpContext.Current.Session[key] = ai;
                }
            }
            else
            {
                // Without a session, nothing is cached and the provider's result, null included,
                // is returned as it is.
                ai = CPRAddressInfoProvider.GetAddressInfo(cpr);
            }
            return ai;
        }

        #endregion
    }
}
