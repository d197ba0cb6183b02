namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetTinyTraderUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetTinyTraderUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfoEx Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((TinyTrader.ViewModel.TinyTraderServiceReference.UserInfoEx)(this.results[0]));
            }
        }
    }
}
