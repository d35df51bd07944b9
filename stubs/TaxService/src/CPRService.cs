// Stand-in for the tax authority's CPR address service (eTax_WebService), for local runs and tests.
using System;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;

namespace Jalmerel.Federation.Stubs.TaxService
{
    /// <summary>
    /// The two operations that SKATAddressInfoProvider calls, in the service's wire form (SOAP 1.1,
    /// namespace http://eTax_WebService/, one body element per operation).
    /// </summary>
    [ServiceContract(Namespace = "http://eTax_WebService/")]
    public interface ICPRService
    {
        [OperationContract(Action = "http://eTax_WebService/GetCprAddressInfo")]
        CPRAdressInfo GetCprAddressInfo(string UserId, string PassWord, string CPR);

        [OperationContract(Action = "http://eTax_WebService/GetCprAddressInfo_Test")]
        CPRAdressInfo GetCprAddressInfo_Test(string UserId, string PassWord, string CPR);
    }

    /// <summary>
    /// Checks the user id and password against appSettings TaxService.UserId and TaxService.PassWord
    /// and looks the CPR up in the registry file named by TaxService.RegistryFile. Both operations
    /// read the same registry.
    /// </summary>
    public class CPRService : ICPRService
    {
        public CPRAdressInfo GetCprAddressInfo(string UserId, string PassWord, string CPR)
        {
            return Log("GetCprAddressInfo", CPR, Lookup(UserId, PassWord, CPR));
        }

        public CPRAdressInfo GetCprAddressInfo_Test(string UserId, string PassWord, string CPR)
        {
            return Log("GetCprAddressInfo_Test", CPR, Lookup(UserId, PassWord, CPR));
        }

        /// <summary>
        /// Writes one line per call to the console, the stand-in's log.
        /// </summary>
        private static CPRAdressInfo Log(string operation, string cpr, CPRAdressInfo info)
        {
            Console.WriteLine("{0:s} {1} {2}: ReturnCode {3} {4}", DateTime.Now, operation, cpr, info.ReturnCode, info.ResultInfo);
            return info;
        }

        /// <summary>
        /// ReturnCode 0 with the record's fields, -1 for a bad login, -2 for an unknown CPR.
        /// </summary>
        private static CPRAdressInfo Lookup(string userId, string passWord, string cpr)
        {
            if (userId != ConfigurationManager.AppSettings["TaxService.UserId"] || passWord != ConfigurationManager.AppSettings["TaxService.PassWord"])
            {
                return new CPRAdressInfo { ReturnCode = -1, ResultInfo = "Invalid UserId or PassWord" };
            }
            XmlDocument registry = new XmlDocument();
            registry.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["TaxService.RegistryFile"]));
            XmlNode person = null;
            foreach (XmlElement candidate in registry.DocumentElement.ChildNodes)
            {
                if (candidate.GetAttribute("CPR") == cpr)
                {
                    person = candidate;
                }
            }
            if (person == null)
            {
                return new CPRAdressInfo { ReturnCode = -2, ResultInfo = "CPR not found: " + cpr };
            }
            CPRAdressInfo info = new CPRAdressInfo();
            foreach (XmlNode field in person.SelectNodes("*"))
            {
                typeof(CPRAdressInfo).GetProperty(field.Name).SetValue(info, field.InnerText);
            }
            return info;
        }
    }

    /// <summary>
    /// The service's address record; the member order is the wire order.
    /// </summary>
    [DataContract(Name = "CPRAdressInfo", Namespace = "http://eTax_WebService/")]
    public class CPRAdressInfo
    {
        [DataMember(IsRequired = true)] public int ReturnCode { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 1)] public string ResultInfo { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 2)] public string LINIE1 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 3)] public string LINIE2 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)] public string LINIE3 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 5)] public string LINIE4 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 6)] public string LINIE5 { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 7)] public string ADR_FORNVN { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 8)] public string ADR_EFTERNVN { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 9)] public string KOMKOD { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 10)] public string VEJKOD { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 11)] public string VEJNAVN { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 12)] public string HUSNR { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 13)] public string BNR { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 14)] public string POSTNR { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 15)] public string POSTDISTTXT { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 16)] public string ETAGE { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 17)] public string SIDEDOER { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 18)] public string CONVN { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 19)] public string BYGDENAVN { get; set; }
    }
}
