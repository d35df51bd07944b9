/*
 * Builds five hard-coded test users and resolves tokens to them. A token is a generated secure
 * token followed by "TestUser[<CPR>]". ResolveUser checks each enum member in enum order and
 * returns a new authenticated user for the first whose suffix equals the token's text from index
 * 60 onward, or null if none matches.
 */
using System;
namespace Jalmerel.Federation.ServiceProvider.UserResolver {
	using FIS = Jalmerel.Federation.ServiceProvider.FederationIdentityService;
	public class TestUserResolver : Jalmerel.Federation.ServiceProvider.UserResolver.Interfaces.IUserResolver	{
		public enum TestUser { ErikDenRoede, GormDenGamle, Andersine, JensVejmand, JohnMogensen };
		public FIS.FederationUser CreateUser(TestUser user) {
			switch(user) {
				case TestUser.Andersine: return CreateUser("0606606066", "Andersine And", "1E46608A-B9B5-4E34-94EA-21E1ED26B42C");
				case TestUser.ErikDenRoede: return CreateUser("0606606063", "Erik Den Røde", "53C520D6-1EFF-4B6C-90D8-79550E2DC779");
				case TestUser.GormDenGamle: return CreateUser("0606606065", "Gorm Den Gamle", "B90E4561-4870-4B60-AC64-2071932A1060");
				case TestUser.JensVejmand: return CreateUser("0606606067", "Jens Vejmand", "C239E344-7B08-4A16-8FD1-0E2644242386");
				case TestUser.JohnMogensen: return CreateUser("0606606068", "John Mogensen", "8D03458F-A042-4E8D-B6BD-B220EA7BD596");
				default:
					return null;
			}
		}
		public FIS.FederationUser ResolveUser(string token) {
			string[] userEnums = Enum.GetNames(typeof(TestUser));
			foreach(string userEnumName in userEnums) {
				TestUser userEnum = (TestUser)Enum.Parse(typeof(TestUser), userEnumName, true);
				if(TokenMatchesUser(token, userEnum)) {
					return CreateUser(userEnum);
				}
			}
			return null;
		}
		public bool TokenMatchesUser(string token, TestUser user) {
			// Only the characters from index 60 onward are compared, so the prefix must be exactly
			// 60 characters long: a 60-character prefix plus "TestUser[0606606066]" matches
			// Andersine. Null, empty or tokens of 60 characters or fewer never match, and the
			// comparison is ordinal.
			if(!string.IsNullOrEmpty(token) && token.Length > 60) {
				string userTokenPostfix = token.Substring(60);
				string testTokenPostfix = CreateUserTokenPostfix(user);
				if(userTokenPostfix.Equals(testTokenPostfix)) {
					return true;
				}
			}
			return false;
		}
		private string CreateUserTokenPostfix(TestUser userEnum) {
			FIS.FederationUser user = CreateUser(userEnum);
			return string.Format("TestUser[{0}]", user.CPR);
		}
		public string CreateUserToken(TestUser user) {
			// Resolution works only if CreateToken returns exactly 60 characters, because
			// ResolveUser cuts the token at index 60.
			return string.Format("{0}{1}", Security.SecureTokenGenerator.Instance.CreateToken(), CreateUserTokenPostfix(user));
		}
		private FIS.FederationUser CreateUser(string cpr, string name, string pid) {
			FIS.FederationUser user = new FIS.FederationUser();
			user.IsAuthenticated = true;
			user.CPR = cpr;
			user.Name = name;
			user.FederationPid = pid;
			return user;
		}
	}
}
