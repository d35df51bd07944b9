using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Jalmerel.Federation.IdentityProvider.SKATAddressInfoService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CPRSoapClient : System.ServiceModel.ClientBase<Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap>, Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap {
        
        public CPRSoapClient() {
        }
        
        public CPRSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CPRSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CPRSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CPRSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRAdressInfo GetCprAddressInfo(string UserId, string PassWord, string CPR) {
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoRequest inValue = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoRequest();
            inValue.Body = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.PassWord = PassWord;
            inValue.Body.CPR = CPR;
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoResponse retVal = ((Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap)(this)).GetCprAddressInfo(inValue);
            return retVal.Body.GetCprAddressInfoResult;
        }
        
        public Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRAdressInfoExt GetCprAddressInfoExt(string UserId, string PassWord, string CPR) {
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExtRequest inValue = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExtRequest();
            inValue.Body = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExtRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.PassWord = PassWord;
            inValue.Body.CPR = CPR;
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExtResponse retVal = ((Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap)(this)).GetCprAddressInfoExt(inValue);
            return retVal.Body.GetCprAddressInfoExtResult;
        }
        
        public Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRAdressInfoExt GetCprAddressInfoExt_Test(string UserId, string PassWord, string CPR) {
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExt_TestRequest inValue = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExt_TestRequest();
            inValue.Body = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExt_TestRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.PassWord = PassWord;
            inValue.Body.CPR = CPR;
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExt_TestResponse retVal = ((Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap)(this)).GetCprAddressInfoExt_Test(inValue);
            return retVal.Body.GetCprAddressInfoExt_TestResult;
        }
        
        public Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRAdressInfo GetCprAddressInfo_Test(string UserId, string PassWord, string CPR) {
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfo_TestRequest inValue = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfo_TestRequest();
            inValue.Body = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfo_TestRequestBody();
            inValue.Body.UserId = UserId;
            inValue.Body.PassWord = PassWord;
            inValue.Body.CPR = CPR;
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfo_TestResponse retVal = ((Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap)(this)).GetCprAddressInfo_Test(inValue);
            return retVal.Body.GetCprAddressInfo_TestResult;
        }
        
        public string HelloWorld() {
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.HelloWorldRequest inValue = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.HelloWorldRequest();
            inValue.Body = new Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.HelloWorldRequestBody();
            Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.HelloWorldResponse retVal = ((Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap)(this)).HelloWorld(inValue);
            return retVal.Body.HelloWorldResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoResponse Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap.GetCprAddressInfo(Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoRequest request) {
            return base.Channel.GetCprAddressInfo(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExtResponse Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap.GetCprAddressInfoExt(Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExtRequest request) {
            return base.Channel.GetCprAddressInfoExt(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExt_TestResponse Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap.GetCprAddressInfoExt_Test(Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfoExt_TestRequest request) {
            return base.Channel.GetCprAddressInfoExt_Test(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfo_TestResponse Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap.GetCprAddressInfo_Test(Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.GetCprAddressInfo_TestRequest request) {
            return base.Channel.GetCprAddressInfo_Test(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.HelloWorldResponse Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.CPRSoap.HelloWorld(Jalmerel.Federation.IdentityProvider.SKATAddressInfoService.HelloWorldRequest request) {
            return base.Channel.HelloWorld(request);
        }
    }
}
