namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EncryptData", WrapperNamespace="http://webservices.DotNetNuke.com/", IsWrapped=true)]
    public partial class EncryptDataRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservices.DotNetNuke.com/")]
        public TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=0)]
        public string UnEncryptedData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=1)]
        public string Key;
        
        public EncryptDataRequest() {
        }
    }
}
