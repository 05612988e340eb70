namespace Galtarix.PRINOLOR.ImportConnector {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetContentTypeDescriptionOutput {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public Galtarix.PRINOLOR.ImportConnector.ContentTypeDescription ContentTypeDescription;
        
        public GetContentTypeDescriptionOutput() {
        }
        
        public GetContentTypeDescriptionOutput(Galtarix.PRINOLOR.ImportConnector.ContentTypeDescription ContentTypeDescription) {
            this.ContentTypeDescription = ContentTypeDescription;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments")]
    public partial class TestConversionErrors {
        
        private string connectionNameField;
        
        private string minMessageCountField;
        
        private string timeRangeField;
        
        private string percLimitOfConvErrField;
        
        public TestConversionErrors() {
            this.connectionNameField = "all";
            this.timeRangeField = "1440";
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ConnectionName {
            get {
                return this.connectionNameField;
            }
            set {
                this.connectionNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string MinMessageCount {
            get {
                return this.minMessageCountField;
            }
            set {
                this.minMessageCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string TimeRange {
            get {
                return this.timeRangeField;
            }
            set {
                this.timeRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string PercLimitOfConvErr {
            get {
                return this.percLimitOfConvErrField;
            }
            set {
                this.percLimitOfConvErrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments")]
    public partial class TestConversionErrorsResponse {
        
        private string totalMsgsField;
        
        private string checkedTimeRangeField;
        
        private string numMsgsWithConvErrField;
        
        private string percWithConvErrorField;
        
        private TestConversionErrorsResponseTestResult testResultField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string TotalMsgs {
            get {
                return this.totalMsgsField;
            }
            set {
                this.totalMsgsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string CheckedTimeRange {
            get {
                return this.checkedTimeRangeField;
            }
            set {
                this.checkedTimeRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string NumMsgsWithConvErr {
            get {
                return this.numMsgsWithConvErrField;
            }
            set {
                this.numMsgsWithConvErrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string PercWithConvError {
            get {
                return this.percWithConvErrorField;
            }
            set {
                this.percWithConvErrorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TestConversionErrorsResponseTestResult TestResult {
            get {
                return this.testResultField;
            }
            set {
                this.testResultField = value;
            }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestConversionErrorsInput {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tn")]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] credentials;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public Galtarix.PRINOLOR.ImportConnector.TestConversionErrors TestConversionErrors;
        
        public TestConversionErrorsInput() {
        }
        
        public TestConversionErrorsInput(byte[] credentials, Galtarix.PRINOLOR.ImportConnector.TestConversionErrors TestConversionErrors) {
            this.credentials = credentials;
            this.TestConversionErrors = TestConversionErrors;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestConversionErrorsOutput {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments", Order=0)]
        public Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsResponse TestConversionErrorsResponse;
        
        public TestConversionErrorsOutput() {
        }
        
        public TestConversionErrorsOutput(Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsResponse TestConversionErrorsResponse) {
            this.TestConversionErrorsResponse = TestConversionErrorsResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class importPortTypeClient : System.ServiceModel.ClientBase<Galtarix.PRINOLOR.ImportConnector.importPortType>, Galtarix.PRINOLOR.ImportConnector.importPortType {
        
        public importPortTypeClient() {
        }
        
        public importPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public importPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public importPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public importPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.GetAllStatesOutput Galtarix.PRINOLOR.ImportConnector.importPortType.GetAllStates(Galtarix.PRINOLOR.ImportConnector.GetAllStatesInput request) {
            return base.Channel.GetAllStates(request);
        }
        
        public Galtarix.PRINOLOR.ImportConnector.GetAllStatesResponse GetAllStates(byte[] credentials, object GetAllStates1) {
            Galtarix.PRINOLOR.ImportConnector.GetAllStatesInput inValue = new Galtarix.PRINOLOR.ImportConnector.GetAllStatesInput();
            inValue.credentials = credentials;
            inValue.GetAllStates = GetAllStates1;
            Galtarix.PRINOLOR.ImportConnector.GetAllStatesOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).GetAllStates(inValue);
            return retVal.GetAllStatesResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.GetFeatureLicenseStateOutput Galtarix.PRINOLOR.ImportConnector.importPortType.GetFeatureLicenseState(Galtarix.PRINOLOR.ImportConnector.GetFeatureLicenseStateInput request) {
            return base.Channel.GetFeatureLicenseState(request);
        }
        
        public Galtarix.PRINOLOR.ImportConnector.GetFeatureLicenseStateResponse GetFeatureLicenseState(byte[] credentials, object GetFeatureLicenseState1) {
            Galtarix.PRINOLOR.ImportConnector.GetFeatureLicenseStateInput inValue = new Galtarix.PRINOLOR.ImportConnector.GetFeatureLicenseStateInput();
            inValue.credentials = credentials;
            inValue.GetFeatureLicenseState = GetFeatureLicenseState1;
            Galtarix.PRINOLOR.ImportConnector.GetFeatureLicenseStateOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).GetFeatureLicenseState(inValue);
            return retVal.GetFeatureLicenseStateResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.GetConnectionNamesOutput Galtarix.PRINOLOR.ImportConnector.importPortType.GetConnectionNames(Galtarix.PRINOLOR.ImportConnector.GetConnectionNamesInput request) {
            return base.Channel.GetConnectionNames(request);
        }

        public string[] GetConnectionNames(byte[] credentials, object GetConnectionNames1) {
            Galtarix.PRINOLOR.ImportConnector.GetConnectionNamesInput inValue = new Galtarix.PRINOLOR.ImportConnector.GetConnectionNamesInput();
            inValue.credentials = credentials;
            inValue.GetConnectionNames = GetConnectionNames1;
            Galtarix.PRINOLOR.ImportConnector.GetConnectionNamesOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).GetConnectionNames(inValue);
            return retVal.GetConnectionNamesResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.GetConnectionOutput Galtarix.PRINOLOR.ImportConnector.importPortType.GetConnection(Galtarix.PRINOLOR.ImportConnector.GetConnectionInput request) {
            return base.Channel.GetConnection(request);
        }
        
        public Galtarix.PRINOLOR.ImportConnector.GetConnectionResponse GetConnection(byte[] credentials, Galtarix.PRINOLOR.ImportConnector.GetConnection GetConnection1) {
            Galtarix.PRINOLOR.ImportConnector.GetConnectionInput inValue = new Galtarix.PRINOLOR.ImportConnector.GetConnectionInput();
            inValue.credentials = credentials;
            inValue.GetConnection = GetConnection1;
            Galtarix.PRINOLOR.ImportConnector.GetConnectionOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).GetConnection(inValue);
            return retVal.GetConnectionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.GetContentTypeListOutput Galtarix.PRINOLOR.ImportConnector.importPortType.GetContentTypeList(Galtarix.PRINOLOR.ImportConnector.GetContentTypeListInput request) {
            return base.Channel.GetContentTypeList(request);
        }
        
        public string[] GetContentTypeList(byte[] credentials, object GetContentTypeList1) {
            Galtarix.PRINOLOR.ImportConnector.GetContentTypeListInput inValue = new Galtarix.PRINOLOR.ImportConnector.GetContentTypeListInput();
            inValue.credentials = credentials;
            inValue.GetContentTypeList = GetContentTypeList1;
            Galtarix.PRINOLOR.ImportConnector.GetContentTypeListOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).GetContentTypeList(inValue);
            return retVal.ContentTypeList;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.GetContentTypeDescriptionOutput Galtarix.PRINOLOR.ImportConnector.importPortType.GetContentTypeDescription(Galtarix.PRINOLOR.ImportConnector.GetContentTypeDescriptionInput request) {
            return base.Channel.GetContentTypeDescription(request);
        }
        
        public Galtarix.PRINOLOR.ImportConnector.ContentTypeDescription GetContentTypeDescription(byte[] credentials, Galtarix.PRINOLOR.ImportConnector.GetContentTypeDescription GetContentTypeDescription1) {
            Galtarix.PRINOLOR.ImportConnector.GetContentTypeDescriptionInput inValue = new Galtarix.PRINOLOR.ImportConnector.GetContentTypeDescriptionInput();
            inValue.credentials = credentials;
            inValue.GetContentTypeDescription = GetContentTypeDescription1;
            Galtarix.PRINOLOR.ImportConnector.GetContentTypeDescriptionOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).GetContentTypeDescription(inValue);
            return retVal.ContentTypeDescription;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsOutput Galtarix.PRINOLOR.ImportConnector.importPortType.TestConversionErrors(Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsInput request) {
            return base.Channel.TestConversionErrors(request);
        }
        
        public Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsResponse TestConversionErrors(byte[] credentials, Galtarix.PRINOLOR.ImportConnector.TestConversionErrors TestConversionErrors1) {
            Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsInput inValue = new Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsInput();
            inValue.credentials = credentials;
            inValue.TestConversionErrors = TestConversionErrors1;
            Galtarix.PRINOLOR.ImportConnector.TestConversionErrorsOutput retVal = ((Galtarix.PRINOLOR.ImportConnector.importPortType)(this)).TestConversionErrors(inValue);
            return retVal.TestConversionErrorsResponse;
        }
    }
}
