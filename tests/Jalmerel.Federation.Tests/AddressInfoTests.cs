using System;
using System.IO;
using System.Xml;
using Jalmerel.Federation.IdentityProvider.CPRAddressInfoProviders;
using Jalmerel.Federation.IdentityProvider.Entities;
using Jalmerel.Federation.IdentityProvider.Factories;
using Xunit;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// The CPR address job: CPRAddressInfoFactory with SKATAddressInfoProvider against the tax service
    /// stand-in on 127.0.0.1:8083 (start.sh starts it), the address record's rules, and the dummy provider.
    /// </summary>
    public class AddressInfoTests
    {
        [Theory]
        [InlineData("prod", "0101804321", "Sermersooq", "3900 Nuuk", "")]
        [InlineData("test", "1112881593", "Qeqertalik", "3950 Aasiaat", "Akunnaaq")]
        public void TaxServiceRecordComesBack(string environment, string cpr, string komNavn, string linie4, string bygdeNavn)
        {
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
            Assert.Null(Lookup("0101804321", "endpoint=http://127.0.0.1:1/CPR.asmx"));
        }

        [Theory]
        [InlineData("SKATAddressInfoProvider.UserName")]
        [InlineData("SKATAddressInfoProvider.Password")]
        public void MissingCredentialThrowsNamingTheSetting(string setting)
        {
            Assert.Contains(setting, Assert.Throws<ArgumentException>(() => Lookup("0101804321", setting)).Message);
        }

        [Theory]
        [InlineData("957 Qeqqata,999 Testby", "999", "Testby")]
        [InlineData(null, "959", "Qeqertalik")]
        [InlineData("957 Qeqqata,958,956 Sermersooq", "958", "958")]
        [InlineData(null, "123", "123")]
        public void KomNavnIsResolvedFromTheMunicipalityList(string list, string komKod, string komNavn)
        {
            string setting = "Jalmerel.Federation.CPRAddressInfo.MunicipalityList" + (list == null ? "" : "=" + list);
            Assert.Equal(komNavn, Run(kod => new CPRAddressInfo { KOMKOD = kod }.KOMNAVN, komKod, setting));
        }

        [Theory]
        [InlineData("956", "{72E988FC-E3E9-4C71-94DB-BD197F7D4B9E}")]
        [InlineData("123", "")]
        [InlineData("", "")]
        public void MunicipalityIdFollowsKomKod(string komKod, string id)
        {
            Assert.Equal(id, new CPRAddressInfo { KOMKOD = komKod }.MunicipalityId);
        }

        [Theory]
        [InlineData("1111111111", "", "")]
        [InlineData("2222222222", null, null)]
        [InlineData("0606606063", "Odinsvej 5", "Avannaata")]
        [InlineData("1234567890", "Paradisæblevej 7", "Sermersooq")]
        public void DummyProviderGivesItsFixedRecords(string cpr, string linie2, string komNavn)
        {
            var info = new DummyAddressInfoProvider().GetAddressInfo(cpr);
            Assert.Equal(new[] { cpr, linie2, komNavn }, new[] { info.CPR, info.LINIE2, info.KOMNAVN });
        }

        private static CPRAddressInfo Lookup(string cpr, params string[] changes)
        {
            return (CPRAddressInfo)Run(c => CPRAddressInfoFactory.Instance.GetAddressInfo(c), cpr, changes);
        }

        /// <summary>
        /// Runs call(arg) in a new AppDomain whose config file is this one's with changes: "key=value" sets
        /// an appSetting, "key" removes it, "endpoint=address" moves the tax service endpoint. (Under Mono
        /// appSettings are read-only and built anew on each read, so they can't be changed in-process.)
        /// </summary>
        private static object Run(Func<string, object> call, string arg, params string[] changes)
        {
            XmlDocument config = new XmlDocument();
            config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            foreach (string change in changes)
            {
                string[] pair = change.Split(new[] { '=' }, 2);
                if (pair[0] == "endpoint")
                {
                    ((XmlElement)config.SelectSingleNode("//client/endpoint")).SetAttribute("address", pair[1]);
                    continue;
                }
                XmlNode settings = config.SelectSingleNode("//appSettings");
                foreach (XmlNode old in settings.SelectNodes("add[@key='" + pair[0] + "']"))
                {
                    settings.RemoveChild(old);
                }
                if (pair.Length > 1)
                {
                    XmlElement add = config.CreateElement("add");
                    add.SetAttribute("key", pair[0]);
                    add.SetAttribute("value", pair[1]);
                    settings.AppendChild(add);
                }
            }
            string file = Path.GetTempFileName();
            config.Save(file);
            AppDomain domain = AppDomain.CreateDomain("AddressInfoTests", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file });
            try
            {
                domain.SetData("call", call);
                domain.SetData("arg", arg);
                domain.DoCallBack(Invoke);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(file);
            }
        }

        private static void Invoke()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData("result", ((Func<string, object>)domain.GetData("call"))((string)domain.GetData("arg")));
        }
    }
}
