/*
 * Common shape of the address record returned by ICPRAddressInfoProvider. CPRAddressInfo also
 * carries BYGDENAVN and MunicipalityId, which code holding only this interface cannot reach
 * without a cast.
 */
namespace Jalmerel.Federation.IdentityProvider.Interfaces {
	public interface ICPRAddressInfo {
		string ADR_EFTERNVN { get; set; }
		string ADR_FORNVN { get; set; }
		string BNR { get; set; }
		string CONVN { get; set; }
		string CPR { get; set; }
		string ETAGE { get; set; }
		string HUSNR { get; set; }
		string KOMKOD { get; set; }
		string KOMNAVN { get; set; }
		string LINIE1 { get; set; }
		string LINIE2 { get; set; }
		string LINIE3 { get; set; }
		string LINIE4 { get; set; }
		string LINIE5 { get; set; }
		string POSTDISTTXT { get; set; }
		string POSTNR { get; set; }
		string SIDEDOER { get; set; }
		string VEJKOD { get; set; }
		string VEJNAVN { get; set; }
	}
}
