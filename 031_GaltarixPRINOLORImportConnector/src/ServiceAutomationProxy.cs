namespace Galtarix.PRINOLOR.ImportConnector {
    using System.Xml.Serialization;
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="result", Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
    public class result : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int codeField;

        private string infoField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string info {
            get {
                return this.infoField;
            }
            set {
                this.infoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class GetAllStatesResponse {
        
        private string featureLicenseStateField;
        
        private GetAllStatesResponseConnection[] connectionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string FeatureLicenseState {
            get {
                return this.featureLicenseStateField;
            }
            set {
                this.featureLicenseStateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Connection", Order=1)]
        public GetAllStatesResponseConnection[] Connection {
            get {
                return this.connectionField;
            }
            set {
                this.connectionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class GetAllStatesResponseConnection {
        
        private string connectionNameField;
        
        private string connectionStateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ConnectionName {
            get {
                return this.connectionNameField;
            }
            set {
                this.connectionNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string ConnectionState {
            get {
                return this.connectionStateField;
            }
            set {
                this.connectionStateField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetAllStatesInput {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElement(DataType="base64Binary")]
        public byte[] credentials;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public object GetAllStates;
        
        public GetAllStatesInput() {
        }
        
        public GetAllStatesInput(byte[] credentials, object GetAllStates) {
            this.credentials = credentials;
            this.GetAllStates = GetAllStates;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetAllStatesOutput {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public GetAllStatesResponse GetAllStatesResponse;
        
        public GetAllStatesOutput() {
        }
        
        public GetAllStatesOutput(GetAllStatesResponse GetAllStatesResponse) {
            this.GetAllStatesResponse = GetAllStatesResponse;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class GetFeatureLicenseStateResponse {
        
        private string stateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetFeatureLicenseStateInput {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElement(DataType="base64Binary")]
        public byte[] credentials;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public object GetFeatureLicenseState;
        
        public GetFeatureLicenseStateInput() {
        }
        
        public GetFeatureLicenseStateInput(byte[] credentials, object GetFeatureLicenseState) {
            this.credentials = credentials;
            this.GetFeatureLicenseState = GetFeatureLicenseState;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetFeatureLicenseStateOutput {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public GetFeatureLicenseStateResponse GetFeatureLicenseStateResponse;
        
        public GetFeatureLicenseStateOutput() {
        }
        
        public GetFeatureLicenseStateOutput(GetFeatureLicenseStateResponse GetFeatureLicenseStateResponse) {
            this.GetFeatureLicenseStateResponse = GetFeatureLicenseStateResponse;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetConnectionNamesInput {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElement(DataType="base64Binary")]
        public byte[] credentials;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public object GetConnectionNames;
        
        public GetConnectionNamesInput() {
        }
        
        public GetConnectionNamesInput(byte[] credentials, object GetConnectionNames) {
            this.credentials = credentials;
            this.GetConnectionNames = GetConnectionNames;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetConnectionNamesOutput {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ConnectionName", IsNullable=false)]
        public string[] GetConnectionNamesResponse;
        
        public GetConnectionNamesOutput() {
        }
        
        public GetConnectionNamesOutput(string[] GetConnectionNamesResponse) {
            this.GetConnectionNamesResponse = GetConnectionNamesResponse;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class GetConnection {
        
        private string connectionNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ConnectionName {
            get {
                return this.connectionNameField;
            }
            set {
                this.connectionNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class GetConnectionResponse {
        
        private string connectionStateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string ConnectionState {
            get {
                return this.connectionStateField;
            }
            set {
                this.connectionStateField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetConnectionInput {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElement(DataType="base64Binary")]
        public byte[] credentials;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public GetConnection GetConnection;
        
        public GetConnectionInput() {
        }
        
        public GetConnectionInput(byte[] credentials, GetConnection GetConnection) {
            this.credentials = credentials;
            this.GetConnection = GetConnection;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetConnectionOutput {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public GetConnectionResponse GetConnectionResponse;
        
        public GetConnectionOutput() {
        }
        
        public GetConnectionOutput(GetConnectionResponse GetConnectionResponse) {
            this.GetConnectionResponse = GetConnectionResponse;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetContentTypeListInput {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElement(DataType="base64Binary")]
        public byte[] credentials;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public object GetContentTypeList;
        
        public GetContentTypeListInput() {
        }
        
        public GetContentTypeListInput(byte[] credentials, object GetContentTypeList) {
            this.credentials = credentials;
            this.GetContentTypeList = GetContentTypeList;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetContentTypeListOutput {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ContentTypeName", DataType="normalizedString", IsNullable=false)]
        public string[] ContentTypeList;
        
        public GetContentTypeListOutput() {
        }
        
        public GetContentTypeListOutput(string[] ContentTypeList) {
            this.ContentTypeList = ContentTypeList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class GetContentTypeDescription {
        
        private string contentTypeNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString", Order=0)]
        public string ContentTypeName {
            get {
                return this.contentTypeNameField;
            }
            set {
                this.contentTypeNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments")]
    public class ContentTypeDescription {
        
        private string contentField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute( IsWrapped=false)]
    public class GetContentTypeDescriptionInput {
        
        /// <remarks/>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.faxserver.example/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElement(DataType="base64Binary")]
        public byte[] credentials;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.importconnector.example/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public GetContentTypeDescription GetContentTypeDescription;
        
        public GetContentTypeDescriptionInput() {
        }
        
        public GetContentTypeDescriptionInput(byte[] credentials, GetContentTypeDescription GetContentTypeDescription) {
            this.credentials = credentials;
            this.GetContentTypeDescription = GetContentTypeDescription;
        }
    }
}
