namespace Galtarix.PRINOLOR.ImportConnector.mcconfig {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class EnableFeatures {
        
        private int featuresField;
        
        private bool featuresFieldSpecified;
        
        private EnableFeaturesConfig configField;
        
        /// <remarks/>
        public int Features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeaturesSpecified {
            get {
                return this.featuresFieldSpecified;
            }
            set {
                this.featuresFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public EnableFeaturesConfig Config {
            get {
                return this.configField;
            }
            set {
                this.configField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class EnableFeaturesConfigSmtpOut {
        
        private string sMTPHostField;
        
        private int tcpPortField;
        
        private bool enableOAuth2Field;
        
        private bool enableOAuth2FieldSpecified;
        
        private EnableFeaturesConfigSmtpOutCredentials credentialsField;
        
        private EnableFeaturesConfigSmtpOutSslActive sslActiveField;
        
        public EnableFeaturesConfigSmtpOut() {
            this.tcpPortField = 25;
            this.sslActiveField = EnableFeaturesConfigSmtpOutSslActive.ONREQUEST;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string SMTPHost {
            get {
                return this.sMTPHostField;
            }
            set {
                this.sMTPHostField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(25)]
        public int TcpPort {
            get {
                return this.tcpPortField;
            }
            set {
                this.tcpPortField = value;
            }
        }
        
        /// <remarks/>
        public bool EnableOAuth2 {
            get {
                return this.enableOAuth2Field;
            }
            set {
                this.enableOAuth2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableOAuth2Specified {
            get {
                return this.enableOAuth2FieldSpecified;
            }
            set {
                this.enableOAuth2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public EnableFeaturesConfigSmtpOutCredentials credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(EnableFeaturesConfigSmtpOutSslActive.ONREQUEST)]
        public EnableFeaturesConfigSmtpOutSslActive SslActive {
            get {
                return this.sslActiveField;
            }
            set {
                this.sslActiveField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ReadSolutionConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ReadSolutionConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ReadSolutionConfigResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ReadSolutionConfigResp)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SaveSolutionConfigFormCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveSolutionConfigFormCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SaveSolutionConfigResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SaveSolutionConfigResp)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SaveSolutionConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveSolutionConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SaveSolutionConfigResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SaveSolutionConfigResp)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetConfigStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetConfigStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ConfigStatusType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ConfigStatusType)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ApplyConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ApplyConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ConfigStatusType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ConfigStatusType)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SaveTempConfigCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SaveTempConfigCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ConfigStatusType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ConfigStatusType)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EnableFeaturesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal EnableFeaturesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }
}
