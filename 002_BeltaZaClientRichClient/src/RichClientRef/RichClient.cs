namespace BeltaZa.Client.RichClient.RichClientRef
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.233")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "RichClientSoap", Namespace = "http://webservices.beltaza.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProfileBaseWrapper))]
    public partial class RichClient : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        private System.Threading.SendOrPostCallback LoadNewMessagesOperationCompleted;

        private System.Threading.SendOrPostCallback LoadOperationCompleted;

        /// <remarks/>
        public event LoadNewMessagesCompletedEventHandler LoadNewMessagesCompleted;

        /// <remarks/>
        public event LoadCompletedEventHandler LoadCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/ResetPassword", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ResetPassword(string email, string surname)
        {
            object[] results = this.Invoke("ResetPassword", new object[] {
                        email,
                        surname});
            return ((int)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/CreatePatientDivisionsAllowedExtended", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] CreatePatientDivisionsAllowedExtended(string email, bool extended)
        {
            object[] results = this.Invoke("CreatePatientDivisionsAllowedExtended", new object[] {
                        email,
                        extended});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/CreatePatientDivisionsAllowedActiveDirectory", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] CreatePatientDivisionsAllowedActiveDirectory(string directoryDomain)
        {
            object[] results = this.Invoke("CreatePatientDivisionsAllowedActiveDirectory", new object[] {
                        directoryDomain});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/CreatePatientActiveDirectory", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreatePatientActiveDirectory(int parent, string givenName, string familyName, string gender, string email, string password, string userSSID)
        {
            object[] results = this.Invoke("CreatePatientActiveDirectory", new object[] {
                        parent,
                        givenName,
                        familyName,
                        gender,
                        email,
                        password,
                        userSSID});
            return ((int)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/CreatePatient", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CreatePatient(int parent, string givenName, string familyName, string gender, string email, string password)
        {
            object[] results = this.Invoke("CreatePatient", new object[] {
                        parent,
                        givenName,
                        familyName,
                        gender,
                        email,
                        password});
            return ((int)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/ChangePassword", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ChangePassword(string username, string password, string newPassword)
        {
            object[] results = this.Invoke("ChangePassword", new object[] {
                        username,
                        password,
                        newPassword});
            return ((int)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/LoginWithVersion", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResultWrapper LoginWithVersion(string username, string password, string version, bool isActiveDirectory)
        {
            object[] results = this.Invoke("LoginWithVersion", new object[] {
                        username,
                        password,
                        version,
                        isActiveDirectory});
            return ((LoginResultWrapper)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/LoadNewMessages", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProfileClientWrapper LoadNewMessages(string username, string password, LiveUpdateWrapper[] messages)
        {
            object[] results = this.Invoke("LoadNewMessages", new object[] {
                        username,
                        password,
                        messages});
            return ((ProfileClientWrapper)(results[0]));
        }

        /// <remarks/>
        public void LoadNewMessagesAsync(string username, string password, LiveUpdateWrapper[] messages)
        {
            if ((this.LoadNewMessagesOperationCompleted == null))
            {
                this.LoadNewMessagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadNewMessagesOperationCompleted);
            }
            this.InvokeAsync("LoadNewMessages", new object[] {
                        username,
                        password,
                        messages}, this.LoadNewMessagesOperationCompleted, null);
        }

        private void OnLoadNewMessagesOperationCompleted(object arg)
        {
            if ((this.LoadNewMessagesCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadNewMessagesCompleted(this, new LoadNewMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/Load", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProfileClientWrapper Load(string username, string password, string url)
        {
            object[] results = this.Invoke("Load", new object[] {
                        username,
                        password,
                        url});
            return ((ProfileClientWrapper)(results[0]));
        }

        /// <remarks/>
        public void LoadAsync(string username, string password, string url)
        {
            if ((this.LoadOperationCompleted == null))
            {
                this.LoadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadOperationCompleted);
            }
            this.InvokeAsync("Load", new object[] {
                        username,
                        password,
                        url}, this.LoadOperationCompleted, null);
        }

        private void OnLoadOperationCompleted(object arg)
        {
            if ((this.LoadCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadCompleted(this, new LoadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.beltaza.com/SaveComputerUsage", RequestNamespace = "http://webservices.beltaza.com/", ResponseNamespace = "http://webservices.beltaza.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SaveComputerUsage(string username, string password, ComputerUsageWrapper usage)
        {
            object[] results = this.Invoke("SaveComputerUsage", new object[] {
                        username,
                        password,
                        usage});
            return ((int)(results[0]));
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.233")]
    public delegate void LoadNewMessagesCompletedEventHandler(object sender, LoadNewMessagesCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.233")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LoadNewMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal LoadNewMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public ProfileClientWrapper Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((ProfileClientWrapper)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.233")]
    public delegate void LoadCompletedEventHandler(object sender, LoadCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.233")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LoadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal LoadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public ProfileClientWrapper Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((ProfileClientWrapper)(this.results[0]));
            }
        }
    }
}
