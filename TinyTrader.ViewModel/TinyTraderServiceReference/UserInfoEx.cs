namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservices.DotNetNuke.com/")]
    public partial class UserInfoEx : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo userInfoField;
        
        private int purchasedLicencesField;
        
        private string[] machineKeysField;
        
        /// <remarks/>
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo UserInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
                this.RaisePropertyChanged("UserInfo");
            }
        }
        
        /// <remarks/>
        public int PurchasedLicences {
            get {
                return this.purchasedLicencesField;
            }
            set {
                this.purchasedLicencesField = value;
                this.RaisePropertyChanged("PurchasedLicences");
            }
        }
        
        /// <remarks/>
        public string[] MachineKeys {
            get {
                return this.machineKeysField;
            }
            set {
                this.machineKeysField = value;
                this.RaisePropertyChanged("MachineKeys");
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
