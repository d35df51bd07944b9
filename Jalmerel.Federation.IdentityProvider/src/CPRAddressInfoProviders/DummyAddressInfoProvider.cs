/*
 * Returns canned address records chosen by an exact, case-sensitive string comparison of the CPR
 * argument against a fixed set of values, with a catch-all record for everything else. Each branch
 * fills a fresh CPRAddressInfo whose constructor has already set every field to empty, so fields a
 * branch skips, such as BYGDENAVN, stay empty. Two branches exercise how callers handle blank
 * data: one sets every field to empty, the other sets every field except CPR to null.
 */
using System;
using System.Web;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Interfaces;

namespace Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders {
	public class DummyAddressInfoProvider : ICPRAddressInfoProvider {

		/// <summary>
		/// A null cpr throws NullReferenceException at the first Equals call, before any branch
		/// runs. Any other unmatched value, including an empty string, falls through to the last
		/// branch.
		/// </summary>
		public ICPRAddressInfo GetAddressInfo(string cpr) {
			var user = new CPRAddressInfo();

			// Every field becomes empty while CPR keeps the input. Reading KOMNAVN later resolves
			// the empty KOMKOD, finds no matching code and returns that empty code.
			if (cpr.Equals("1111111111")) {
				user.ADR_EFTERNVN = string.Empty;
				user.ADR_FORNVN = string.Empty;
				user.BNR = string.Empty;
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = string.Empty;
				user.HUSNR = string.Empty;
				user.KOMKOD = string.Empty;
				user.KOMNAVN = string.Empty;
				user.LINIE1 = string.Empty;
				user.LINIE2 = string.Empty;
				user.LINIE3 = string.Empty;
				user.LINIE4 = string.Empty;
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = string.Empty;
				user.SIDEDOER = string.Empty;
				user.VEJKOD = string.Empty;
				user.VEJNAVN = string.Empty;

			} else if (cpr.Equals("2222222222")) {
				// Null overrides the constructor's empty defaults here. KOMNAVN on this record
				// reads as null, because its getter resolves the null KOMKOD, matches nothing and
				// returns that null.
				user.ADR_EFTERNVN = null;
				user.ADR_FORNVN = null;
				user.BNR = null;
				user.CONVN = null;
				user.CPR = cpr;
				user.ETAGE = null;
				user.HUSNR = null;
				user.KOMKOD = null;
				user.KOMNAVN = null;
				user.LINIE1 = null;
				user.LINIE2 = null;
				user.LINIE3 = null;
				user.LINIE4 = null;
				user.LINIE5 = null;
				user.POSTDISTTXT = null;
				user.POSTNR = null;
				user.SIDEDOER = null;
				user.VEJKOD = null;
				user.VEJNAVN = null;

			} else if (cpr.Equals("0606606063")) {
				user.ADR_EFTERNVN = "Den Røde";
				user.ADR_FORNVN = "Erik";
				user.BNR = "B5";
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = "2 Etage";
				user.HUSNR = "5";
				user.KOMKOD = "960";
				// KOMNAVN is left empty so its getter derives the name from KOMKOD. With the
				// built-in list, "960" resolves to "Avannaata" on first read.
				user.KOMNAVN = string.Empty;
				user.LINIE1 = string.Empty;
				user.LINIE2 = "Odinsvej 5";
				user.LINIE3 = "Roskilde";
				user.LINIE4 = "5000 Roskilde";
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = "5000";
				user.SIDEDOER = "TV";
				user.VEJKOD = string.Empty;
				user.VEJNAVN = "Odinsvej";

			} else if (cpr.Equals("0606606066")) {
				user.ADR_EFTERNVN = "Andersine";
				user.ADR_FORNVN = "And";
				user.BNR = "B4";
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = "3 Etage";
				user.HUSNR = "7";
				user.KOMKOD = "957";
				// The getter keeps an explicit name as it is and does not check it against KOMKOD.
				user.KOMNAVN = "Qeqqata";
				user.LINIE1 = string.Empty;
				user.LINIE2 = "Paradisæblevej 7";
				user.LINIE3 = "Andeby";
				user.LINIE4 = "9000 Andeby";
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = "9000";
				user.SIDEDOER = "TV";
				user.VEJKOD = string.Empty;
				user.VEJNAVN = "Paradisæblevej";

			} else if (cpr.Equals("0606606065")) {
				user.ADR_EFTERNVN = "Den Gamle";
				user.ADR_FORNVN = "Gorm";
				user.BNR = "B541";
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = "-1 Under stenen";
				user.HUSNR = "1";
				user.KOMKOD = "955";
				user.KOMNAVN = "Kujalleq";
				user.LINIE1 = string.Empty;
				user.LINIE2 = "Runestensvej 1";
				user.LINIE3 = "Jelling";
				user.LINIE4 = "3000 Jelling";
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = "3000";
				// "" is the same value as string.Empty, so this record has no side-door value.
				user.SIDEDOER = "";
				user.VEJKOD = string.Empty;
				user.VEJNAVN = "Runestensvej";

			} else if (cpr.Equals("0606606067")) {
				user.ADR_EFTERNVN = "Vejmand";
				user.ADR_FORNVN = "Jens";
				user.BNR = "B542";
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = "0";
				user.HUSNR = "1";
				user.KOMKOD = "960";
				user.KOMNAVN = "Avannaata";
				user.LINIE1 = string.Empty;
				user.LINIE2 = "Svinget 22";
				user.LINIE3 = "Udsholdt";
				user.LINIE4 = "3200 Udsholdt";
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = "3200";
				user.SIDEDOER = "";
				user.VEJKOD = string.Empty;
				user.VEJNAVN = "Svinget";
			} else if (cpr.Equals("0606606068")) {
				user.ADR_EFTERNVN = "Mogensen";
				user.ADR_FORNVN = "John";
				user.BNR = "B542";
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = "0";
				user.HUSNR = "1";
				user.KOMKOD = "959";
				user.KOMNAVN = "Qeqertalik";
				user.LINIE1 = string.Empty;
				user.LINIE2 = "Dybbøl Vej 23";
				user.LINIE3 = "Dybbøl Mølle";
				user.LINIE4 = "1201 Dybbøl Mølle";
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = "1201";
				user.SIDEDOER = "";
				user.VEJKOD = string.Empty;
				user.VEJNAVN = "Dybbøl Vej";


			} else {
				// Reached for every CPR not listed above, so any unknown number still gets a
				// complete address; CPR echoes the input.
				user.ADR_EFTERNVN = "And";
				user.ADR_FORNVN = "Anders";
				user.BNR = "B4";
				user.CONVN = string.Empty;
				user.CPR = cpr;
				user.ETAGE = "3 Etage";
				user.HUSNR = "7";
				user.KOMKOD = "956";
				user.KOMNAVN = "Sermersooq";
				user.LINIE1 = string.Empty;
				user.LINIE2 = "Paradisæblevej 7";
				user.LINIE3 = "Andeby";
				user.LINIE4 = "9000 Andeby";
				user.LINIE5 = string.Empty;
				user.POSTDISTTXT = string.Empty;
				user.POSTNR = "9000";
				user.SIDEDOER = "TV";
				user.VEJKOD = string.Empty;
				user.VEJNAVN = "Paradisæblevej";
			}
			// Never returns null, unlike SKATAddressInfoProvider, which returns null when its call
			// fails.
			return user;
		}
	}
}
