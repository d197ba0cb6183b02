namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo)(this.results[0]));
            }
        }
    }
}
