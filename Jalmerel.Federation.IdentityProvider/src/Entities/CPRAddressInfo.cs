/*
 * Address record whose string properties start empty and whose KOMNAVN is derived from KOMKOD on
 * demand. The name comes from a comma-separated app setting of "code name" pairs, or from a
 * built-in list when that setting is unset, and is cached once it is non-blank. MunicipalityId
 * maps five KOMKOD codes to fixed identifier strings.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;

namespace Jalmerel.Federation.IdentityProvider.Entities {
    [Serializable]
    public class CPRAddressInfo : Jalmerel.Federation.IdentityProvider.Interfaces.ICPRAddressInfo {

		/// <summary>
		/// The komNavn field is left null, so the first KOMNAVN read resolves it.
		/// </summary>
		public CPRAddressInfo() {
            this.CPR = string.Empty;
            this.BNR = string.Empty;
            this.BYGDENAVN = string.Empty;
            this.HUSNR = string.Empty;
            this.KOMKOD = string.Empty;
            this.POSTDISTTXT = string.Empty;
            this.POSTNR = string.Empty;
            this.VEJKOD = string.Empty;
            this.VEJNAVN = string.Empty;
            this.ADR_EFTERNVN = string.Empty;
            this.ADR_FORNVN = string.Empty;
            this.CONVN = string.Empty;
            this.ETAGE = string.Empty;
            this.LINIE1 = string.Empty;
            this.LINIE2 = string.Empty;
            this.LINIE3 = string.Empty;
            this.LINIE4 = string.Empty;
            this.LINIE5 = string.Empty;
            this.SIDEDOER = string.Empty;
        }

		private string komNavn;

		public string ADR_EFTERNVN { get; set; }
		public string ADR_FORNVN { get; set; }
		public string BNR { get; set; }
		public string BYGDENAVN { get; set; }
		public string CONVN { get; set; }
		public string CPR { get; set; }
		public string ETAGE { get; set; }
		public string HUSNR { get; set; }
		public string KOMKOD { get; set; }
		public string KOMNAVN {
		    get {
		        // Resolution runs whenever the stored name is null, empty or whitespace. For
		        // example, KOMKOD "956" with no stored name gives "Sermersooq" from the built-in
		        // list, and an unlisted "958" gives back "958". Once a non-blank result is stored,
		        // later changes to KOMKOD no longer affect it.
		        if (string.IsNullOrWhiteSpace(this.komNavn)) {
                    this.komNavn = ResolveKomNavn(this.KOMKOD);
		        }
		        return this.komNavn;
		    }
		    set {
		        this.komNavn = value;
        	}
		}
		public string LINIE1 { get; set; }
		public string LINIE2 { get; set; }
		public string LINIE3 { get; set; }
		public string LINIE4 { get; set; }
		public string LINIE5 { get; set; }
		public string MunicipalityId {
		    get {
		        // The map is rebuilt on every read. A blank or unlisted KOMKOD, such as "958",
		        // yields string.Empty.
		        SortedList<string, string> municipalityCodeIdMap = new SortedList<string, string>();
                municipalityCodeIdMap.Add("957", "{39E05DFF-24E0-4427-939F-A915805C6DE1}"); // Kommune Qeqqata - Qeqqata Kommunia
                municipalityCodeIdMap.Add("956", "{72E988FC-E3E9-4C71-94DB-BD197F7D4B9E}"); // Kommuneqarfik Sermersooq - Sermersooq Kommuneqarfik
                municipalityCodeIdMap.Add("955", "{6E5F2D89-81E3-4FAC-A0EE-5599E14800E7}"); // Kommuneqarfik Kujalleq - Qujalleq Kommuneqarfik
                municipalityCodeIdMap.Add("959", "{649FBD43-E47F-4C77-AF13-4BAE90F89FA7}"); // Qeqertalik Kommuneqarfik - Qeqertalik Kommunia
                municipalityCodeIdMap.Add("960", "{E278A224-C834-4AD6-9B7A-EDD3F114674B}"); // Avannaata Kommunia - Avannaata Kommunia

                if (!string.IsNullOrWhiteSpace(this.KOMKOD) && municipalityCodeIdMap.ContainsKey(KOMKOD)) {
                    return municipalityCodeIdMap[KOMKOD];
                }

                return string.Empty;
		    }
		}
		public string POSTDISTTXT { get; set; }
		public string POSTNR { get; set; }
		public string SIDEDOER { get; set; }
		public string VEJKOD { get; set; }
		public string VEJNAVN { get; set; }

		/// <summary>
		/// Any error while reading the setting is swallowed, and the built-in list is used instead.
		/// </summary>
		public string ResolveKomNavn(string komKod) {
		    string municipalityList = string.Empty;
		    try {
                municipalityList = WebConfigurationManager.AppSettings.Get("Jalmerel.Federation.CPRAddressInfo.MunicipalityList");
		    } catch (Exception) {
		        // ignore any errors. We will just use the default if we can't read configuration
		    }
            if (string.IsNullOrWhiteSpace(municipalityList)) {
                municipalityList = "957 Qeqqata,956 Sermersooq,955 Kujalleq,960 Avannaata,959 Qeqertalik";
		    }
		    // Each entry is trimmed and split on single spaces, so the first token is the code and
		    // only the second token is the name. "955 Foo Bar" yields "Foo", and "955  Kujalleq"
		    // with two spaces yields an empty name.
		    string[] nameCodeArray = municipalityList.Split(',');
		    foreach (string nameCodeStr in nameCodeArray) {
                string[] nameCode = nameCodeStr.Trim().Split(' ');
                string code = string.Empty, name = string.Empty;
                if (nameCode.Length > 0) {
                    code = nameCode[0];
                    if (nameCode.Length > 1) {
                        name = nameCode[1];
                    }
                }
                // The comparison is exact and case-sensitive. A matched code with an empty name
                // stops the search and returns the code, and a null komKod never matches, so null
                // comes back.
                if (code.Equals(komKod)) {
                    if (!string.IsNullOrWhiteSpace(name)) {
                        return name;
                    }
                    break; // we have a match so we can exit out of the loop.
                }
		    }
		    // Without a named match we just return komKod.
		    return komKod;
		}
	}
}
