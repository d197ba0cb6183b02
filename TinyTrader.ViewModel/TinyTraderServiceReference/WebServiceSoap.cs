namespace TinyTrader.ViewModel.TinyTraderServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://webservices.DotNetNuke.com/", ConfigurationName="TinyTraderServiceReference.WebServiceSoap")]
    public interface WebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/GetLatestVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLatestVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/GetLatestVersion", ReplyAction="*")]
        System.IAsyncResult BeginGetLatestVersion(System.AsyncCallback callback, object asyncState);
        
        string EndGetLatestVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/GetLatestVersionEx", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLatestVersionEx(string userName, string machineKey, bool registeredVersion, System.DateTime installationDate, System.DateTime currentDate, bool test);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/GetLatestVersionEx", ReplyAction="*")]
        System.IAsyncResult BeginGetLatestVersionEx(string userName, string machineKey, bool registeredVersion, System.DateTime installationDate, System.DateTime currentDate, bool test, System.AsyncCallback callback, object asyncState);
        
        string EndGetLatestVersionEx(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/GetTinyTraderUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserResponse GetTinyTraderUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/GetTinyTraderUser", ReplyAction="*")]
        System.IAsyncResult BeginGetTinyTraderUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.GetTinyTraderUserResponse EndGetTinyTraderUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/RegisterMachineKey", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyResponse RegisterMachineKey(TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/RegisterMachineKey", ReplyAction="*")]
        System.IAsyncResult BeginRegisterMachineKey(TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.RegisterMachineKeyResponse EndRegisterMachineKey(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/GetVersion", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionResponse GetVersion(TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/GetVersion", ReplyAction="*")]
        System.IAsyncResult BeginGetVersion(TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.GetVersionResponse EndGetVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/EncryptData", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataResponse EncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/EncryptData", ReplyAction="*")]
        System.IAsyncResult BeginEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.EncryptDataResponse EndEncryptData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/UnEncryptData", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataResponse UnEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/UnEncryptData", ReplyAction="*")]
        System.IAsyncResult BeginUnEncryptData(TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.UnEncryptDataResponse EndUnEncryptData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/GetUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.GetUserResponse GetUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/GetUser", ReplyAction="*")]
        System.IAsyncResult BeginGetUser(TinyTrader.ViewModel.TinyTraderServiceReference.GetUserRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.GetUserResponse EndGetUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/CreateUser", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserResponse CreateUser(TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/CreateUser", ReplyAction="*")]
        System.IAsyncResult BeginCreateUser(TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.CreateUserResponse EndCreateUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://webservices.DotNetNuke.com/PortalsOnServer", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TinyTrader.ViewModel.TinyTraderServiceReference.BaseEntityInfo))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerResponse PortalsOnServer(TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://webservices.DotNetNuke.com/PortalsOnServer", ReplyAction="*")]
        System.IAsyncResult BeginPortalsOnServer(TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerRequest request, System.AsyncCallback callback, object asyncState);
        
        TinyTrader.ViewModel.TinyTraderServiceReference.PortalsOnServerResponse EndPortalsOnServer(System.IAsyncResult result);
    }
}
