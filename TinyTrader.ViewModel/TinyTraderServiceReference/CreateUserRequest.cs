namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateUser", WrapperNamespace="http://webservices.DotNetNuke.com/", IsWrapped=true)]
    public partial class CreateUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://webservices.DotNetNuke.com/")]
        public TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=0)]
        public string NewUsername;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=1)]
        public string FirstName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=2)]
        public string LastName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=3)]
        public string DisplayName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=4)]
        public string email;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://webservices.DotNetNuke.com/", Order=5)]
        public string Newpassword;
        
        public CreateUserRequest() {
        }
    }
}
