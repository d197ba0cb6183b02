namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RegisterMachineKeyResponse", WrapperNamespace="http://webservices.DotNetNuke.com/", IsWrapped=true)]
    public partial class RegisterMachineKeyResponse {
        
        public RegisterMachineKeyResponse() {
        }
    }
}
