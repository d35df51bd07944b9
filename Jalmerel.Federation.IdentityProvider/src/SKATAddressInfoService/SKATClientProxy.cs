namespace Jalmerel.Federation.IdentityProvider.SKATAddressInfoService {
    using System.Runtime.Serialization;
    using System;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CPRAdressInfo", Namespace="http://eTax_WebService/")]
    [KnownTypeAttribute(typeof(CPRAdressInfoExt))]
    [SerializableAttribute()]
    public partial class CPRAdressInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalFieldAttribute()]
        private string ADR_EFTERNVNField;
        
        [OptionalFieldAttribute()]
        private string ADR_FORNVNField;
        
        [OptionalFieldAttribute()]
        private string BNRField;
        
        [OptionalFieldAttribute()]
        private string BYGDENAVNField;
        
        [OptionalFieldAttribute()]
        private string CONVNField;
        
        [OptionalFieldAttribute()]
        private string ETAGEField;
        
        [OptionalFieldAttribute()]
        private string HUSNRField;
        
        [OptionalFieldAttribute()]
        private string KOMKODField;
        
        [OptionalFieldAttribute()]
        private string LINIE1Field;
        
        [OptionalFieldAttribute()]
        private string LINIE2Field;
        
        [OptionalFieldAttribute()]
        private string LINIE3Field;
        
        [OptionalFieldAttribute()]
        private string LINIE4Field;
        
        [OptionalFieldAttribute()]
        private string LINIE5Field;
        
        [OptionalFieldAttribute()]
        private string POSTDISTTXTField;
        
        [OptionalFieldAttribute()]
        private string POSTNRField;
        
        [OptionalFieldAttribute()]
        private string ResultInfoField;
        
        private int ReturnCodeField;
        
        [OptionalFieldAttribute()]
        private string SIDEDOERField;
        
        [OptionalFieldAttribute()]
        private string VEJKODField;
        
        [OptionalFieldAttribute()]
        private string VEJNAVNField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ADR_EFTERNVN {
            get {
                return this.ADR_EFTERNVNField;
            }
            set {
                if ((object.ReferenceEquals(this.ADR_EFTERNVNField, value) != true)) {
                    this.ADR_EFTERNVNField = value;
                    this.RaisePropertyChanged("ADR_EFTERNVN");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string ADR_FORNVN {
            get {
                return this.ADR_FORNVNField;
            }
            set {
                if ((object.ReferenceEquals(this.ADR_FORNVNField, value) != true)) {
                    this.ADR_FORNVNField = value;
                    this.RaisePropertyChanged("ADR_FORNVN");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string BNR {
            get {
                return this.BNRField;
            }
            set {
                if ((object.ReferenceEquals(this.BNRField, value) != true)) {
                    this.BNRField = value;
                    this.RaisePropertyChanged("BNR");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string BYGDENAVN {
            get {
                return this.BYGDENAVNField;
            }
            set {
                if ((object.ReferenceEquals(this.BYGDENAVNField, value) != true)) {
                    this.BYGDENAVNField = value;
                    this.RaisePropertyChanged("BYGDENAVN");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string CONVN {
            get {
                return this.CONVNField;
            }
            set {
                if ((object.ReferenceEquals(this.CONVNField, value) != true)) {
                    this.CONVNField = value;
                    this.RaisePropertyChanged("CONVN");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string ETAGE {
            get {
                return this.ETAGEField;
            }
            set {
                if ((object.ReferenceEquals(this.ETAGEField, value) != true)) {
                    this.ETAGEField = value;
                    this.RaisePropertyChanged("ETAGE");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string HUSNR {
            get {
                return this.HUSNRField;
            }
            set {
                if ((object.ReferenceEquals(this.HUSNRField, value) != true)) {
                    this.HUSNRField = value;
                    this.RaisePropertyChanged("HUSNR");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string KOMKOD {
            get {
                return this.KOMKODField;
            }
            set {
                if ((object.ReferenceEquals(this.KOMKODField, value) != true)) {
                    this.KOMKODField = value;
                    this.RaisePropertyChanged("KOMKOD");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string LINIE1 {
            get {
                return this.LINIE1Field;
            }
            set {
                if ((object.ReferenceEquals(this.LINIE1Field, value) != true)) {
                    this.LINIE1Field = value;
                    this.RaisePropertyChanged("LINIE1");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string LINIE2 {
            get {
                return this.LINIE2Field;
            }
            set {
                if ((object.ReferenceEquals(this.LINIE2Field, value) != true)) {
                    this.LINIE2Field = value;
                    this.RaisePropertyChanged("LINIE2");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string LINIE3 {
            get {
                return this.LINIE3Field;
            }
            set {
                if ((object.ReferenceEquals(this.LINIE3Field, value) != true)) {
                    this.LINIE3Field = value;
                    this.RaisePropertyChanged("LINIE3");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string LINIE4 {
            get {
                return this.LINIE4Field;
            }
            set {
                if ((object.ReferenceEquals(this.LINIE4Field, value) != true)) {
                    this.LINIE4Field = value;
                    this.RaisePropertyChanged("LINIE4");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string LINIE5 {
            get {
                return this.LINIE5Field;
            }
            set {
                if ((object.ReferenceEquals(this.LINIE5Field, value) != true)) {
                    this.LINIE5Field = value;
                    this.RaisePropertyChanged("LINIE5");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string POSTDISTTXT {
            get {
                return this.POSTDISTTXTField;
            }
            set {
                if ((object.ReferenceEquals(this.POSTDISTTXTField, value) != true)) {
                    this.POSTDISTTXTField = value;
                    this.RaisePropertyChanged("POSTDISTTXT");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string POSTNR {
            get {
                return this.POSTNRField;
            }
            set {
                if ((object.ReferenceEquals(this.POSTNRField, value) != true)) {
                    this.POSTNRField = value;
                    this.RaisePropertyChanged("POSTNR");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ResultInfo {
            get {
                return this.ResultInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultInfoField, value) != true)) {
                    this.ResultInfoField = value;
                    this.RaisePropertyChanged("ResultInfo");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public int ReturnCode {
            get {
                return this.ReturnCodeField;
            }
            set {
                if ((this.ReturnCodeField.Equals(value) != true)) {
                    this.ReturnCodeField = value;
                    this.RaisePropertyChanged("ReturnCode");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string SIDEDOER {
            get {
                return this.SIDEDOERField;
            }
            set {
                if ((object.ReferenceEquals(this.SIDEDOERField, value) != true)) {
                    this.SIDEDOERField = value;
                    this.RaisePropertyChanged("SIDEDOER");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string VEJKOD {
            get {
                return this.VEJKODField;
            }
            set {
                if ((object.ReferenceEquals(this.VEJKODField, value) != true)) {
                    this.VEJKODField = value;
                    this.RaisePropertyChanged("VEJKOD");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string VEJNAVN {
            get {
                return this.VEJNAVNField;
            }
            set {
                if ((object.ReferenceEquals(this.VEJNAVNField, value) != true)) {
                    this.VEJNAVNField = value;
                    this.RaisePropertyChanged("VEJNAVN");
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
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CPRAdressInfoExt", Namespace="http://eTax_WebService/")]
    [SerializableAttribute()]
    public partial class CPRAdressInfoExt : CPRAdressInfo {
        
        private System.DateTime TILFLYDTOField;
        
        [DataMemberAttribute(IsRequired=true)]
        public System.DateTime TILFLYDTO {
            get {
                return this.TILFLYDTOField;
            }
            set {
                if ((this.TILFLYDTOField.Equals(value) != true)) {
                    this.TILFLYDTOField = value;
                    this.RaisePropertyChanged("TILFLYDTO");
                }
            }
        }
    }
}
