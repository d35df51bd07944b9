namespace Jalmerel.Federation.IdentityProvider.SKATAddressInfoService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://eTax_WebService/", ConfigurationName="SKATAddressInfoService.CPRSoap")]
    public interface CPRSoap {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://eTax_WebService/GetCprAddressInfo", ReplyAction="*")]
        GetCprAddressInfoResponse GetCprAddressInfo(GetCprAddressInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://eTax_WebService/GetCprAddressInfoExt", ReplyAction="*")]
        GetCprAddressInfoExtResponse GetCprAddressInfoExt(GetCprAddressInfoExtRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://eTax_WebService/GetCprAddressInfoExt_Test", ReplyAction="*")]
        GetCprAddressInfoExt_TestResponse GetCprAddressInfoExt_Test(GetCprAddressInfoExt_TestRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://eTax_WebService/GetCprAddressInfo_Test", ReplyAction="*")]
        GetCprAddressInfo_TestResponse GetCprAddressInfo_Test(GetCprAddressInfo_TestRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://eTax_WebService/HelloWorld", ReplyAction="*")]
        HelloWorldResponse HelloWorld(HelloWorldRequest request);
    }
}
