namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class WebServiceSoapClient : System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>, TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap {
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginGetLatestVersionDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndGetLatestVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetLatestVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginGetLatestVersionExDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndGetLatestVersionExDelegate;
        
        private System.Threading.SendOrPostCallback onGetLatestVersionExCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginGetTinyTraderUserDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndGetTinyTraderUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetTinyTraderUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginRegisterMachineKeyDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndRegisterMachineKeyDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterMachineKeyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginGetVersionDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndGetVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginEncryptDataDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndEncryptDataDelegate;
        
        private System.Threading.SendOrPostCallback onEncryptDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginUnEncryptDataDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndUnEncryptDataDelegate;
        
        private System.Threading.SendOrPostCallback onUnEncryptDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginGetUserDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndGetUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginCreateUserDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndCreateUserDelegate;
        
        private System.Threading.SendOrPostCallback onCreateUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate onBeginPortalsOnServerDelegate;
        
        private System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate onEndPortalsOnServerDelegate;
        
        private System.Threading.SendOrPostCallback onPortalsOnServerCompletedDelegate;
        
        public WebServiceSoapClient() {
        }
        
        public WebServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.GetLatestVersionCompletedEventArgs> GetLatestVersionCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.GetLatestVersionExCompletedEventArgs> GetLatestVersionExCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserCompletedEventArgs> GetTinyTraderUserCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterMachineKeyCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionCompletedEventArgs> GetVersionCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataCompletedEventArgs> EncryptDataCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataCompletedEventArgs> UnEncryptDataCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.GetUserCompletedEventArgs> GetUserCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserCompletedEventArgs> CreateUserCompleted;
        
        public event System.EventHandler<TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerCompletedEventArgs> PortalsOnServerCompleted;
        
        public string GetLatestVersion() {
            return base.Channel.GetLatestVersion();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLatestVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLatestVersion(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetLatestVersion(System.IAsyncResult result) {
            return base.Channel.EndGetLatestVersion(result);
        }
        
        private System.IAsyncResult OnBeginGetLatestVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetLatestVersion(callback, asyncState);
        }
        
        private object[] OnEndGetLatestVersion(System.IAsyncResult result) {
            string retVal = this.EndGetLatestVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLatestVersionCompleted(object state) {
            if ((this.GetLatestVersionCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLatestVersionCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.GetLatestVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLatestVersionAsync() {
            this.GetLatestVersionAsync(null);
        }
        
        public void GetLatestVersionAsync(object userState) {
            if ((this.onBeginGetLatestVersionDelegate == null)) {
                this.onBeginGetLatestVersionDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginGetLatestVersion);
            }
            if ((this.onEndGetLatestVersionDelegate == null)) {
                this.onEndGetLatestVersionDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndGetLatestVersion);
            }
            if ((this.onGetLatestVersionCompletedDelegate == null)) {
                this.onGetLatestVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLatestVersionCompleted);
            }
            base.InvokeAsync(this.onBeginGetLatestVersionDelegate, null, this.onEndGetLatestVersionDelegate, this.onGetLatestVersionCompletedDelegate, userState);
        }
        
        public string GetLatestVersionEx(string userName, string machineKey, bool registeredVersion, System.DateTime installationDate, System.DateTime currentDate, bool test) {
            return base.Channel.GetLatestVersionEx(userName, machineKey, registeredVersion, installationDate, currentDate, test);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLatestVersionEx(string userName, string machineKey, bool registeredVersion, System.DateTime installationDate, System.DateTime currentDate, bool test, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLatestVersionEx(userName, machineKey, registeredVersion, installationDate, currentDate, test, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetLatestVersionEx(System.IAsyncResult result) {
            return base.Channel.EndGetLatestVersionEx(result);
        }
        
        private System.IAsyncResult OnBeginGetLatestVersionEx(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string machineKey = ((string)(inValues[1]));
            bool registeredVersion = ((bool)(inValues[2]));
            System.DateTime installationDate = ((System.DateTime)(inValues[3]));
            System.DateTime currentDate = ((System.DateTime)(inValues[4]));
            bool test = ((bool)(inValues[5]));
            return this.BeginGetLatestVersionEx(userName, machineKey, registeredVersion, installationDate, currentDate, test, callback, asyncState);
        }
        
        private object[] OnEndGetLatestVersionEx(System.IAsyncResult result) {
            string retVal = this.EndGetLatestVersionEx(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLatestVersionExCompleted(object state) {
            if ((this.GetLatestVersionExCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLatestVersionExCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.GetLatestVersionExCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLatestVersionExAsync(string userName, string machineKey, bool registeredVersion, System.DateTime installationDate, System.DateTime currentDate, bool test) {
            this.GetLatestVersionExAsync(userName, machineKey, registeredVersion, installationDate, currentDate, test, null);
        }
        
        public void GetLatestVersionExAsync(string userName, string machineKey, bool registeredVersion, System.DateTime installationDate, System.DateTime currentDate, bool test, object userState) {
            if ((this.onBeginGetLatestVersionExDelegate == null)) {
                this.onBeginGetLatestVersionExDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginGetLatestVersionEx);
            }
            if ((this.onEndGetLatestVersionExDelegate == null)) {
                this.onEndGetLatestVersionExDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndGetLatestVersionEx);
            }
            if ((this.onGetLatestVersionExCompletedDelegate == null)) {
                this.onGetLatestVersionExCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLatestVersionExCompleted);
            }
            base.InvokeAsync(this.onBeginGetLatestVersionExDelegate, new object[] {
                        userName,
                        machineKey,
                        registeredVersion,
                        installationDate,
                        currentDate,
                        test}, this.onEndGetLatestVersionExDelegate, this.onGetLatestVersionExCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.GetTinyTraderUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest request) {
            return base.Channel.GetTinyTraderUser(request);
        }
        
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfoEx GetTinyTraderUser(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).GetTinyTraderUser(inValue);
            return retVal.GetTinyTraderUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginGetTinyTraderUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTinyTraderUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTinyTraderUser(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginGetTinyTraderUser(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndGetTinyTraderUser(System.IAsyncResult result) {
            return base.Channel.EndGetTinyTraderUser(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfoEx EndGetTinyTraderUser(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndGetTinyTraderUser(result);
            return retVal.GetTinyTraderUserResult;
        }
        
        private System.IAsyncResult OnBeginGetTinyTraderUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            return this.BeginGetTinyTraderUser(IWebAuthendicationHeader, callback, asyncState);
        }
        
        private object[] OnEndGetTinyTraderUser(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.UserInfoEx retVal = this.EndGetTinyTraderUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTinyTraderUserCompleted(object state) {
            if ((this.GetTinyTraderUserCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTinyTraderUserCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTinyTraderUserAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader) {
            this.GetTinyTraderUserAsync(IWebAuthendicationHeader, null);
        }
        
        public void GetTinyTraderUserAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, object userState) {
            if ((this.onBeginGetTinyTraderUserDelegate == null)) {
                this.onBeginGetTinyTraderUserDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginGetTinyTraderUser);
            }
            if ((this.onEndGetTinyTraderUserDelegate == null)) {
                this.onEndGetTinyTraderUserDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndGetTinyTraderUser);
            }
            if ((this.onGetTinyTraderUserCompletedDelegate == null)) {
                this.onGetTinyTraderUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTinyTraderUserCompleted);
            }
            base.InvokeAsync(this.onBeginGetTinyTraderUserDelegate, new object[] {
                        IWebAuthendicationHeader}, this.onEndGetTinyTraderUserDelegate, this.onGetTinyTraderUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.RegisterMachineKey(TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest request) {
            return base.Channel.RegisterMachineKey(request);
        }
        
        public void RegisterMachineKey(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string machineKey, bool test) {
            TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.machineKey = machineKey;
            inValue.test = test;
            TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).RegisterMachineKey(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginRegisterMachineKey(TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterMachineKey(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterMachineKey(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string machineKey, bool test, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.machineKey = machineKey;
            inValue.test = test;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginRegisterMachineKey(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndRegisterMachineKey(System.IAsyncResult result) {
            return base.Channel.EndRegisterMachineKey(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRegisterMachineKey(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndRegisterMachineKey(result);
        }
        
        private System.IAsyncResult OnBeginRegisterMachineKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            string machineKey = ((string)(inValues[1]));
            bool test = ((bool)(inValues[2]));
            return this.BeginRegisterMachineKey(IWebAuthendicationHeader, machineKey, test, callback, asyncState);
        }
        
        private object[] OnEndRegisterMachineKey(System.IAsyncResult result) {
            this.EndRegisterMachineKey(result);
            return null;
        }
        
        private void OnRegisterMachineKeyCompleted(object state) {
            if ((this.RegisterMachineKeyCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterMachineKeyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterMachineKeyAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string machineKey, bool test) {
            this.RegisterMachineKeyAsync(IWebAuthendicationHeader, machineKey, test, null);
        }
        
        public void RegisterMachineKeyAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string machineKey, bool test, object userState) {
            if ((this.onBeginRegisterMachineKeyDelegate == null)) {
                this.onBeginRegisterMachineKeyDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginRegisterMachineKey);
            }
            if ((this.onEndRegisterMachineKeyDelegate == null)) {
                this.onEndRegisterMachineKeyDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndRegisterMachineKey);
            }
            if ((this.onRegisterMachineKeyCompletedDelegate == null)) {
                this.onRegisterMachineKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterMachineKeyCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterMachineKeyDelegate, new object[] {
                        IWebAuthendicationHeader,
                        machineKey,
                        test}, this.onEndRegisterMachineKeyDelegate, this.onRegisterMachineKeyCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.GetVersion(TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest request) {
            return base.Channel.GetVersion(request);
        }
        
        public string GetVersion(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).GetVersion(inValue);
            return retVal.GetVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginGetVersion(TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVersion(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVersion(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginGetVersion(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndGetVersion(System.IAsyncResult result) {
            return base.Channel.EndGetVersion(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetVersion(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndGetVersion(result);
            return retVal.GetVersionResult;
        }
        
        private System.IAsyncResult OnBeginGetVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            return this.BeginGetVersion(IWebAuthendicationHeader, callback, asyncState);
        }
        
        private object[] OnEndGetVersion(System.IAsyncResult result) {
            string retVal = this.EndGetVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVersionCompleted(object state) {
            if ((this.GetVersionCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVersionCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVersionAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader) {
            this.GetVersionAsync(IWebAuthendicationHeader, null);
        }
        
        public void GetVersionAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, object userState) {
            if ((this.onBeginGetVersionDelegate == null)) {
                this.onBeginGetVersionDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginGetVersion);
            }
            if ((this.onEndGetVersionDelegate == null)) {
                this.onEndGetVersionDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndGetVersion);
            }
            if ((this.onGetVersionCompletedDelegate == null)) {
                this.onGetVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVersionCompleted);
            }
            base.InvokeAsync(this.onBeginGetVersionDelegate, new object[] {
                        IWebAuthendicationHeader}, this.onEndGetVersionDelegate, this.onGetVersionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest request) {
            return base.Channel.EncryptData(request);
        }
        
        public string EncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string UnEncryptedData, string Key) {
            TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.UnEncryptedData = UnEncryptedData;
            inValue.Key = Key;
            TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EncryptData(inValue);
            return retVal.EncryptDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEncryptData(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string UnEncryptedData, string Key, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.UnEncryptedData = UnEncryptedData;
            inValue.Key = Key;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginEncryptData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndEncryptData(System.IAsyncResult result) {
            return base.Channel.EndEncryptData(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndEncryptData(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndEncryptData(result);
            return retVal.EncryptDataResult;
        }
        
        private System.IAsyncResult OnBeginEncryptData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            string UnEncryptedData = ((string)(inValues[1]));
            string Key = ((string)(inValues[2]));
            return this.BeginEncryptData(IWebAuthendicationHeader, UnEncryptedData, Key, callback, asyncState);
        }
        
        private object[] OnEndEncryptData(System.IAsyncResult result) {
            string retVal = this.EndEncryptData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEncryptDataCompleted(object state) {
            if ((this.EncryptDataCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.EncryptDataCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EncryptDataAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string UnEncryptedData, string Key) {
            this.EncryptDataAsync(IWebAuthendicationHeader, UnEncryptedData, Key, null);
        }
        
        public void EncryptDataAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string UnEncryptedData, string Key, object userState) {
            if ((this.onBeginEncryptDataDelegate == null)) {
                this.onBeginEncryptDataDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginEncryptData);
            }
            if ((this.onEndEncryptDataDelegate == null)) {
                this.onEndEncryptDataDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndEncryptData);
            }
            if ((this.onEncryptDataCompletedDelegate == null)) {
                this.onEncryptDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEncryptDataCompleted);
            }
            base.InvokeAsync(this.onBeginEncryptDataDelegate, new object[] {
                        IWebAuthendicationHeader,
                        UnEncryptedData,
                        Key}, this.onEndEncryptDataDelegate, this.onEncryptDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.UnEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest request) {
            return base.Channel.UnEncryptData(request);
        }
        
        public string UnEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string EncryptedData, string Key) {
            TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.EncryptedData = EncryptedData;
            inValue.Key = Key;
            TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).UnEncryptData(inValue);
            return retVal.UnEncryptDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginUnEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnEncryptData(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string EncryptedData, string Key, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.EncryptedData = EncryptedData;
            inValue.Key = Key;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginUnEncryptData(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndUnEncryptData(System.IAsyncResult result) {
            return base.Channel.EndUnEncryptData(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndUnEncryptData(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndUnEncryptData(result);
            return retVal.UnEncryptDataResult;
        }
        
        private System.IAsyncResult OnBeginUnEncryptData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            string EncryptedData = ((string)(inValues[1]));
            string Key = ((string)(inValues[2]));
            return this.BeginUnEncryptData(IWebAuthendicationHeader, EncryptedData, Key, callback, asyncState);
        }
        
        private object[] OnEndUnEncryptData(System.IAsyncResult result) {
            string retVal = this.EndUnEncryptData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUnEncryptDataCompleted(object state) {
            if ((this.UnEncryptDataCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UnEncryptDataCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UnEncryptDataAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string EncryptedData, string Key) {
            this.UnEncryptDataAsync(IWebAuthendicationHeader, EncryptedData, Key, null);
        }
        
        public void UnEncryptDataAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string EncryptedData, string Key, object userState) {
            if ((this.onBeginUnEncryptDataDelegate == null)) {
                this.onBeginUnEncryptDataDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginUnEncryptData);
            }
            if ((this.onEndUnEncryptDataDelegate == null)) {
                this.onEndUnEncryptDataDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndUnEncryptData);
            }
            if ((this.onUnEncryptDataCompletedDelegate == null)) {
                this.onUnEncryptDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnEncryptDataCompleted);
            }
            base.InvokeAsync(this.onBeginUnEncryptDataDelegate, new object[] {
                        IWebAuthendicationHeader,
                        EncryptedData,
                        Key}, this.onEndUnEncryptDataDelegate, this.onUnEncryptDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetUserResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.GetUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest request) {
            return base.Channel.GetUser(request);
        }
        
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo GetUser(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string Username) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.Username = Username;
            TinyTrader.ViewModel.TinyTraderServiceReference.GetUserResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).GetUser(inValue);
            return retVal.GetUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginGetUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUser(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string Username, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.Username = Username;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginGetUser(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetUserResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndGetUser(System.IAsyncResult result) {
            return base.Channel.EndGetUser(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo EndGetUser(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.GetUserResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndGetUser(result);
            return retVal.GetUserResult;
        }
        
        private System.IAsyncResult OnBeginGetUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            string Username = ((string)(inValues[1]));
            return this.BeginGetUser(IWebAuthendicationHeader, Username, callback, asyncState);
        }
        
        private object[] OnEndGetUser(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.UserInfo retVal = this.EndGetUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserCompleted(object state) {
            if ((this.GetUserCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.GetUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string Username) {
            this.GetUserAsync(IWebAuthendicationHeader, Username, null);
        }
        
        public void GetUserAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string Username, object userState) {
            if ((this.onBeginGetUserDelegate == null)) {
                this.onBeginGetUserDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginGetUser);
            }
            if ((this.onEndGetUserDelegate == null)) {
                this.onEndGetUserDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndGetUser);
            }
            if ((this.onGetUserCompletedDelegate == null)) {
                this.onGetUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserDelegate, new object[] {
                        IWebAuthendicationHeader,
                        Username}, this.onEndGetUserDelegate, this.onGetUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.CreateUser(TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest request) {
            return base.Channel.CreateUser(request);
        }
        
        public string CreateUser(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string NewUsername, string FirstName, string LastName, string DisplayName, string email, string Newpassword) {
            TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.NewUsername = NewUsername;
            inValue.FirstName = FirstName;
            inValue.LastName = LastName;
            inValue.DisplayName = DisplayName;
            inValue.email = email;
            inValue.Newpassword = Newpassword;
            TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).CreateUser(inValue);
            return retVal.CreateUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginCreateUser(TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateUser(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string NewUsername, string FirstName, string LastName, string DisplayName, string email, string Newpassword, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            inValue.NewUsername = NewUsername;
            inValue.FirstName = FirstName;
            inValue.LastName = LastName;
            inValue.DisplayName = DisplayName;
            inValue.email = email;
            inValue.Newpassword = Newpassword;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginCreateUser(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndCreateUser(System.IAsyncResult result) {
            return base.Channel.EndCreateUser(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndCreateUser(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndCreateUser(result);
            return retVal.CreateUserResult;
        }
        
        private System.IAsyncResult OnBeginCreateUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            string NewUsername = ((string)(inValues[1]));
            string FirstName = ((string)(inValues[2]));
            string LastName = ((string)(inValues[3]));
            string DisplayName = ((string)(inValues[4]));
            string email = ((string)(inValues[5]));
            string Newpassword = ((string)(inValues[6]));
            return this.BeginCreateUser(IWebAuthendicationHeader, NewUsername, FirstName, LastName, DisplayName, email, Newpassword, callback, asyncState);
        }
        
        private object[] OnEndCreateUser(System.IAsyncResult result) {
            string retVal = this.EndCreateUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateUserCompleted(object state) {
            if ((this.CreateUserCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateUserCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateUserAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string NewUsername, string FirstName, string LastName, string DisplayName, string email, string Newpassword) {
            this.CreateUserAsync(IWebAuthendicationHeader, NewUsername, FirstName, LastName, DisplayName, email, Newpassword, null);
        }
        
        public void CreateUserAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, string NewUsername, string FirstName, string LastName, string DisplayName, string email, string Newpassword, object userState) {
            if ((this.onBeginCreateUserDelegate == null)) {
                this.onBeginCreateUserDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginCreateUser);
            }
            if ((this.onEndCreateUserDelegate == null)) {
                this.onEndCreateUserDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndCreateUser);
            }
            if ((this.onCreateUserCompletedDelegate == null)) {
                this.onCreateUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateUserCompleted);
            }
            base.InvokeAsync(this.onBeginCreateUserDelegate, new object[] {
                        IWebAuthendicationHeader,
                        NewUsername,
                        FirstName,
                        LastName,
                        DisplayName,
                        email,
                        Newpassword}, this.onEndCreateUserDelegate, this.onCreateUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.PortalsOnServer(TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest request) {
            return base.Channel.PortalsOnServer(request);
        }
        
        public string PortalsOnServer(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader) {
            TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).PortalsOnServer(inValue);
            return retVal.PortalsOnServerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.BeginPortalsOnServer(TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPortalsOnServer(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPortalsOnServer(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest inValue = new TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest();
            inValue.IWebAuthendicationHeader = IWebAuthendicationHeader;
            return ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).BeginPortalsOnServer(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerResponse TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap.EndPortalsOnServer(System.IAsyncResult result) {
            return base.Channel.EndPortalsOnServer(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndPortalsOnServer(System.IAsyncResult result) {
            TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerResponse retVal = ((TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap)(this)).EndPortalsOnServer(result);
            return retVal.PortalsOnServerResult;
        }
        
        private System.IAsyncResult OnBeginPortalsOnServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader = ((TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader)(inValues[0]));
            return this.BeginPortalsOnServer(IWebAuthendicationHeader, callback, asyncState);
        }
        
        private object[] OnEndPortalsOnServer(System.IAsyncResult result) {
            string retVal = this.EndPortalsOnServer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPortalsOnServerCompleted(object state) {
            if ((this.PortalsOnServerCompleted != null)) {
                System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.PortalsOnServerCompleted(this, new TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PortalsOnServerAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader) {
            this.PortalsOnServerAsync(IWebAuthendicationHeader, null);
        }
        
        public void PortalsOnServerAsync(TinyTrader.ViewModel.TinyTraderServiceReference.IWebAuthendicationHeader IWebAuthendicationHeader, object userState) {
            if ((this.onBeginPortalsOnServerDelegate == null)) {
                this.onBeginPortalsOnServerDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.BeginOperationDelegate(this.OnBeginPortalsOnServer);
            }
            if ((this.onEndPortalsOnServerDelegate == null)) {
                this.onEndPortalsOnServerDelegate = new System.ServiceModel.ClientBase<TinyTrader.ViewModel.TinyTraderServiceReference.WebServiceSoap>.EndOperationDelegate(this.OnEndPortalsOnServer);
            }
            if ((this.onPortalsOnServerCompletedDelegate == null)) {
                this.onPortalsOnServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPortalsOnServerCompleted);
            }
            base.InvokeAsync(this.onBeginPortalsOnServerDelegate, new object[] {
                        IWebAuthendicationHeader}, this.onEndPortalsOnServerDelegate, this.onPortalsOnServerCompletedDelegate, userState);
        }
    }
}
