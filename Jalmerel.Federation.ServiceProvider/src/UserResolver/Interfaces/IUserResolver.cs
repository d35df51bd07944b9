/*
 * Contract for turning a token into a federation user.
 */
namespace Jalmerel.Federation.ServiceProvider.UserResolver.Interfaces {
	using Jalmerel.Federation.ServiceProvider.FederationIdentityService;
	public interface IUserResolver
	{
		FederationUser ResolveUser(string token);
	}
}
