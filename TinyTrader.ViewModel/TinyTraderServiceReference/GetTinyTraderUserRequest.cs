namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTinyTraderUser", WrapperNamespace="http://webservices.DotNetNuke.com/", IsWrapped=true)]
    public partial class GetTinyTraderUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservices.DotNetNuke.com/")]
        public TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader;
        
        public GetTinyTraderUserRequest() {
        }
    }
}
