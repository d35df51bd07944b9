/*
 * Looks up an address by CPR; an implementation may return null.
 */
namespace Jalmerel.Federation.IdentityProvider.Interfaces {
	public interface ICPRAddressInfoProvider {
		ICPRAddressInfo GetAddressInfo(string cpr);
	}
}
