/*
 * Checks the CPR address lookup, each lookup running through ConfiguredDomain.Run in a fresh
 * AppDomain whose appSettings and endpoint addresses are changed per case. Lookup hands the CPR
 * over as the call's argument and casts the factory's record back. The cases cover records coming
 * back, negative return codes, an unreachable service, absent credentials, and the municipality
 * name and id that CPRAddressInfo derives from KOMKOD. The dummy provider's fixed records are
 * checked without any config change.
 */
using System;
using Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Factories;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// The CPR address lookup: CPRAddressInfoFactory with SKATAddressInfoProvider against the tax service
    /// stand-in on 127.0.0.1:8083 (start.sh starts it), the address record's rules, and the dummy provider.
    /// </summary>
    public class AddressInfoTests
    {
        [Theory]
        [InlineData("prod", "0101804321", "Sermersooq", "3900 Nuuk", "")]
        [InlineData("test", "1112881593", "Qeqertalik", "3950 Aasiaat", "Akunnaaq")]
        public void TaxServiceRecordComesBack(string environment, string cpr, string komNavn, string linie4, string bygdeNavn)
        {
            // Only the environment setting changes between the two cases, and each must bring back
            // its CPR's record with the municipality name, fourth address line and settlement
            // name; in the prod case the settlement is expected as an empty string.
            CPRAddressInfo info = Lookup(cpr, "SKATAddressInfoProvider.Environment=" + environment);
            Assert.Equal(new[] { cpr, komNavn, linie4, bygdeNavn }, new[] { info.CPR, info.KOMNAVN, info.LINIE4, info.BYGDENAVN });
        }

        [Theory]
        [InlineData("5555555555", "SKATAddressInfoProvider.Password=portal-secret")]
        [InlineData("0101804321", "SKATAddressInfoProvider.Password=wrong")]
        public void NegativeReturnCodeGivesAnEmptyRecord(string cpr, string passwordSetting)
        {
            CPRAddressInfo info = Lookup(cpr, passwordSetting);
            Assert.Equal(new[] { "", "", "" }, new[] { info.CPR, info.KOMKOD, info.LINIE1 });
        }

        [Fact]
        public void NoServiceGivesNull()
        {
            // Nothing listens on port 1 of the loopback address, so the call fails, and the
            // factory must give null rather than throw.
            Assert.Null(Lookup("0101804321", "endpoint:SKATAddressInfoService.CPRSoap=http://127.0.0.1:1/CPR.asmx"));
        }

        [Theory]
        [InlineData("SKATAddressInfoProvider.UserName")]
        [InlineData("SKATAddressInfoProvider.Password")]
        public void MissingCredentialThrowsNamingTheSetting(string setting)
        {
            // A change without '=' removes the appSetting, so the credential is absent, and the
            // ArgumentException's message must contain the setting's key.
            Assert.Contains(setting, Assert.Throws<ArgumentException>(() => Lookup("0101804321", setting)).Message);
        }

        [Theory]
        [InlineData("957 Qeqqata,999 Testby", "999", "Testby")]
        [InlineData(null, "959", "Qeqertalik")]
        [InlineData("957 Qeqqata,958,956 Sermersooq", "958", "958")]
        [InlineData(null, "123", "123")]
        public void KomNavnIsResolvedFromTheMunicipalityList(string list, string komKod, string komNavn)
        {
            // With no list the key has no '=' and the setting is removed, so the built-in list
            // applies: 959 gives Qeqertalik and an unknown 123 gives back the code itself. With a
            // list, entries are "code name", and an entry with no name such as 958 also gives the
            // code.
            string setting = "Jalmerel.Federation.CPRAddressInfo.MunicipalityList" + (list == null ? "" : "=" + list);
            // The record is built inside the configured domain, so KOMNAVN is read under the
            // changed setting.
            Assert.Equal(komNavn, ConfiguredDomain.Run(kod => new CPRAddressInfo { KOMKOD = kod }.KOMNAVN, komKod, setting));
        }

        [Theory]
        [InlineData("956", "{72E988FC-E3E9-4C71-94DB-BD197F7D4B9E}")]
        [InlineData("123", "")]
        [InlineData("", "")]
        public void MunicipalityIdFollowsKomKod(string komKod, string id)
        {
            // An unknown or empty KOMKOD gives an empty id, not null.
            Assert.Equal(id, new CPRAddressInfo { KOMKOD = komKod }.MunicipalityId);
        }

        [Theory]
        [InlineData("1111111111", "", "")]
        [InlineData("2222222222", null, null)]
        [InlineData("0606606063", "Odinsvej 5", "Avannaata")]
        [InlineData("1234567890", "Paradisæblevej 7", "Sermersooq")]
        public void DummyProviderGivesItsFixedRecords(string cpr, string linie2, string komNavn)
        {
            // The first two cases differ: one record holds empty strings, the other nulls.
            var info = new DummyAddressInfoProvider().GetAddressInfo(cpr);
            Assert.Equal(new[] { cpr, linie2, komNavn }, new[] { info.CPR, info.LINIE2, info.KOMNAVN });
        }

        private static CPRAddressInfo Lookup(string cpr, params string[] changes)
        {
            return (CPRAddressInfo)ConfiguredDomain.Run(c => CPRAddressInfoFactory.Instance.GetAddressInfo(c), cpr, changes);
        }
    }
}
