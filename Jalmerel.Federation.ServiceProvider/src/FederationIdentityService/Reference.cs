namespace Jalmerel.Federation.ServiceProvider.FederationIdentityService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IdentityServiceConfiguration", Namespace="http://schemas.datacontract.org/2004/07/Jalmerel.Federation.IdentityProvider.Entities" +
        "")]
    [System.SerializableAttribute()]
    public partial class IdentityServiceConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FederationCookieDomainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FederationCookieExpirationTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FederationCookieNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FederationLoginUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FederationPortalHomePathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FederationPortalHostnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HttpsEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LoginReturnUrlParamField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RefreshUrlField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FederationCookieDomain {
            get {
                return this.FederationCookieDomainField;
            }
            set {
                if ((object.ReferenceEquals(this.FederationCookieDomainField, value) != true)) {
                    this.FederationCookieDomainField = value;
                    this.RaisePropertyChanged("FederationCookieDomain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FederationCookieExpirationTime {
            get {
                return this.FederationCookieExpirationTimeField;
            }
            set {
                if ((this.FederationCookieExpirationTimeField.Equals(value) != true)) {
                    this.FederationCookieExpirationTimeField = value;
                    this.RaisePropertyChanged("FederationCookieExpirationTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FederationCookieName {
            get {
                return this.FederationCookieNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FederationCookieNameField, value) != true)) {
                    this.FederationCookieNameField = value;
                    this.RaisePropertyChanged("FederationCookieName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FederationLoginUrl {
            get {
                return this.FederationLoginUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.FederationLoginUrlField, value) != true)) {
                    this.FederationLoginUrlField = value;
                    this.RaisePropertyChanged("FederationLoginUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FederationPortalHomePath {
            get {
                return this.FederationPortalHomePathField;
            }
            set {
                if ((object.ReferenceEquals(this.FederationPortalHomePathField, value) != true)) {
                    this.FederationPortalHomePathField = value;
                    this.RaisePropertyChanged("FederationPortalHomePath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FederationPortalHostname {
            get {
                return this.FederationPortalHostnameField;
            }
            set {
                if ((object.ReferenceEquals(this.FederationPortalHostnameField, value) != true)) {
                    this.FederationPortalHostnameField = value;
                    this.RaisePropertyChanged("FederationPortalHostname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HttpsEnabled {
            get {
                return this.HttpsEnabledField;
            }
            set {
                if ((this.HttpsEnabledField.Equals(value) != true)) {
                    this.HttpsEnabledField = value;
                    this.RaisePropertyChanged("HttpsEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LoginReturnUrlParam {
            get {
                return this.LoginReturnUrlParamField;
            }
            set {
                if ((object.ReferenceEquals(this.LoginReturnUrlParamField, value) != true)) {
                    this.LoginReturnUrlParamField = value;
                    this.RaisePropertyChanged("LoginReturnUrlParam");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RefreshUrl {
            get {
                return this.RefreshUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.RefreshUrlField, value) != true)) {
                    this.RefreshUrlField = value;
                    this.RaisePropertyChanged("RefreshUrl");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalRessourcesConfiguration", Namespace="http://schemas.datacontract.org/2004/07/Jalmerel.Federation.Configuration")]
    [System.SerializableAttribute()]
    public partial class PortalRessourcesConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string Javascriptsk__BackingFieldField;
        
        private string Stylesheetsk__BackingFieldField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<Javascripts>k__BackingField", IsRequired=true)]
        public string Javascriptsk__BackingField {
            get {
                return this.Javascriptsk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.Javascriptsk__BackingFieldField, value) != true)) {
                    this.Javascriptsk__BackingFieldField = value;
                    this.RaisePropertyChanged("Javascriptsk__BackingField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="<Stylesheets>k__BackingField", IsRequired=true)]
        public string Stylesheetsk__BackingField {
            get {
                return this.Stylesheetsk__BackingFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.Stylesheetsk__BackingFieldField, value) != true)) {
                    this.Stylesheetsk__BackingFieldField = value;
                    this.RaisePropertyChanged("Stylesheetsk__BackingField");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FederationUser", Namespace="http://schemas.datacontract.org/2004/07/Jalmerel.Federation.IdentityProvider.Entities" +
        "")]
    [System.SerializableAttribute()]
    public partial class FederationUser : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CPRField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FederationPidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAuthenticatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CPR {
            get {
                return this.CPRField;
            }
            set {
                if ((object.ReferenceEquals(this.CPRField, value) != true)) {
                    this.CPRField = value;
                    this.RaisePropertyChanged("CPR");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FederationPid {
            get {
                return this.FederationPidField;
            }
            set {
                if ((object.ReferenceEquals(this.FederationPidField, value) != true)) {
                    this.FederationPidField = value;
                    this.RaisePropertyChanged("FederationPid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAuthenticated {
            get {
                return this.IsAuthenticatedField;
            }
            set {
                if ((this.IsAuthenticatedField.Equals(value) != true)) {
                    this.IsAuthenticatedField = value;
                    this.RaisePropertyChanged("IsAuthenticated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}


namespace Jalmerel.Federation.ServiceProvider.FederationIdentityService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="FederationIdentityService.IIdentityService")]
    public interface IIdentityService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIdentityService/GetConfiguration", ReplyAction="http://tempuri.org/IIdentityService/GetConfigurationResponse")]
        Jalmerel.Federation.ServiceProvider.FederationIdentityService.IdentityServiceConfiguration GetConfiguration();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIdentityService/GetRessourcesConfiguration", ReplyAction="http://tempuri.org/IIdentityService/GetRessourcesConfigurationResponse")]
        Jalmerel.Federation.Configuration.PortalRessourcesConfiguration GetRessourcesConfiguration();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IIdentityService/GetUser", ReplyAction="http://tempuri.org/IIdentityService/GetUserResponse")]
        Jalmerel.Federation.ServiceProvider.FederationIdentityService.FederationUser GetUser(string token);
    }
}


namespace Jalmerel.Federation.ServiceProvider.FederationIdentityService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class IdentityServiceClient : System.ServiceModel.ClientBase<Jalmerel.Federation.ServiceProvider.FederationIdentityService.IIdentityService>, Jalmerel.Federation.ServiceProvider.FederationIdentityService.IIdentityService {
        
        public IdentityServiceClient() {
        }
        
        public IdentityServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IdentityServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IdentityServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IdentityServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Jalmerel.Federation.ServiceProvider.FederationIdentityService.IdentityServiceConfiguration GetConfiguration() {
            return base.Channel.GetConfiguration();
        }
        
        public Jalmerel.Federation.Configuration.PortalRessourcesConfiguration GetRessourcesConfiguration() {
            return base.Channel.GetRessourcesConfiguration();
        }
        
        public Jalmerel.Federation.ServiceProvider.FederationIdentityService.FederationUser GetUser(string token) {
            return base.Channel.GetUser(token);
        }
    }
}
