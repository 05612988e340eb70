namespace Galtarix.PRINOLOR.ImportConnector.docconv {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="docconvBinding", Namespace="http://www.obdera.com/2005/solution.wsdl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextContentType))]
    public partial class docconvService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private base64Binary credentialsField;
        
        private System.Threading.SendOrPostCallback ConvertOperationCompleted;
        
        private System.Threading.SendOrPostCallback CombineOperationCompleted;
        
        private System.Threading.SendOrPostCallback unzipOperationCompleted;
        
        private System.Threading.SendOrPostCallback SplitPagesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public docconvService() {
            this.Url = global::Galtarix.PRINOLOR.ImportConnector.Properties.Settings.Default.Galtarix_Prinolor_CalreMex_docconv_docconvService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public base64Binary credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event ConvertCompletedEventHandler ConvertCompleted;
        
        public event CombineCompletedEventHandler CombineCompleted;
        
        public event unzipCompletedEventHandler unzipCompleted;
        
        public event SplitPagesCompletedEventHandler SplitPagesCompleted;
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("credentials")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("doc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConvertToBinaryResponse", Namespace="")]
        public ConvertToBinaryResponse Convert([System.Xml.Serialization.XmlElementAttribute(Namespace="")] ConvertToBinary ConvertToBinary) {
            object[] results = this.Invoke("Convert", new object[] {
                        ConvertToBinary});
            return ((ConvertToBinaryResponse)(results[0]));
        }
        
        public void ConvertAsync(ConvertToBinary ConvertToBinary) {
            this.ConvertAsync(ConvertToBinary, null);
        }
        
        public void ConvertAsync(ConvertToBinary ConvertToBinary, object userState) {
            if ((this.ConvertOperationCompleted == null)) {
                this.ConvertOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConvertOperationCompleted);
            }
            this.InvokeAsync("Convert", new object[] {
                        ConvertToBinary}, this.ConvertOperationCompleted, userState);
        }
        
        private void OnConvertOperationCompleted(object arg) {
            if ((this.ConvertCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConvertCompleted(this, new ConvertCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("credentials")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("doc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CombineBinariesResponse", Namespace="")]
        public CombineBinariesResponse Combine([System.Xml.Serialization.XmlElementAttribute(Namespace="")] CombineBinaries CombineBinaries) {
            object[] results = this.Invoke("Combine", new object[] {
                        CombineBinaries});
            return ((CombineBinariesResponse)(results[0]));
        }
        
        public void CombineAsync(CombineBinaries CombineBinaries) {
            this.CombineAsync(CombineBinaries, null);
        }
        
        public void CombineAsync(CombineBinaries CombineBinaries, object userState) {
            if ((this.CombineOperationCompleted == null)) {
                this.CombineOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCombineOperationCompleted);
            }
            this.InvokeAsync("Combine", new object[] {
                        CombineBinaries}, this.CombineOperationCompleted, userState);
        }
        
        private void OnCombineOperationCompleted(object arg) {
            if ((this.CombineCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CombineCompleted(this, new CombineCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("credentials")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("doc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("content", Namespace="")]
        public content unzip([System.Xml.Serialization.XmlElementAttribute("unzip", Namespace="")] unzip unzip1) {
            object[] results = this.Invoke("unzip", new object[] {
                        unzip1});
            return ((content)(results[0]));
        }
        
        public void unzipAsync(unzip unzip1) {
            this.unzipAsync(unzip1, null);
        }
        
        public void unzipAsync(unzip unzip1, object userState) {
            if ((this.unzipOperationCompleted == null)) {
                this.unzipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunzipOperationCompleted);
            }
            this.InvokeAsync("unzip", new object[] {
                        unzip1}, this.unzipOperationCompleted, userState);
        }
        
        private void OnunzipOperationCompleted(object arg) {
            if ((this.unzipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.unzipCompleted(this, new unzipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("credentials")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("doc", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("content", Namespace="")]
        public content SplitPages([System.Xml.Serialization.XmlElementAttribute("SplitPages", Namespace="")] SplitPages SplitPages1) {
            object[] results = this.Invoke("SplitPages", new object[] {
                        SplitPages1});
            return ((content)(results[0]));
        }
        
        public void SplitPagesAsync(SplitPages SplitPages1) {
            this.SplitPagesAsync(SplitPages1, null);
        }
        
        public void SplitPagesAsync(SplitPages SplitPages1, object userState) {
            if ((this.SplitPagesOperationCompleted == null)) {
                this.SplitPagesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSplitPagesOperationCompleted);
            }
            this.InvokeAsync("SplitPages", new object[] {
                        SplitPages1}, this.SplitPagesOperationCompleted, userState);
        }
        
        private void OnSplitPagesOperationCompleted(object arg) {
            if ((this.SplitPagesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SplitPagesCompleted(this, new SplitPagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2001/XMLSchema")]
    [System.Xml.Serialization.XmlRootAttribute("credentials", Namespace="http://www.obdera.com/XMLSchema/2004/tn", IsNullable=false)]
    public partial class base64Binary : System.Web.Services.Protocols.SoapHeader {
        
        private string[] textField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ConvertToBinary {
        
        private OptionsType optionsField;
        
        private ConvertToBinaryContent contentField;
        
        public OptionsType Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public ConvertToBinaryContent Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class OptionsType {
        
        private int tifField;
        
        private int pdfField;
        
        private int binaryField;
        
        private int emlField;
        
        private int msgField;
        
        private int waitTimeSecField;
        
        private bool waitTimeSecFieldSpecified;
        
        private bool isInlineField;
        
        private ConversionDetailsType conversionDetailsField;
        
        public OptionsType() {
            this.tifField = 0;
            this.pdfField = 0;
            this.binaryField = 0;
            this.emlField = 0;
            this.msgField = 0;
            this.isInlineField = false;
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Tif {
            get {
                return this.tifField;
            }
            set {
                this.tifField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Pdf {
            get {
                return this.pdfField;
            }
            set {
                this.pdfField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Binary {
            get {
                return this.binaryField;
            }
            set {
                this.binaryField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Eml {
            get {
                return this.emlField;
            }
            set {
                this.emlField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Msg {
            get {
                return this.msgField;
            }
            set {
                this.msgField = value;
            }
        }
        
        public int WaitTimeSec {
            get {
                return this.waitTimeSecField;
            }
            set {
                this.waitTimeSecField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WaitTimeSecSpecified {
            get {
                return this.waitTimeSecFieldSpecified;
            }
            set {
                this.waitTimeSecFieldSpecified = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsInline {
            get {
                return this.isInlineField;
            }
            set {
                this.isInlineField = value;
            }
        }
        
        public ConversionDetailsType ConversionDetails {
            get {
                return this.conversionDetailsField;
            }
            set {
                this.conversionDetailsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConversionDetailsType {
        
        private int normalizePdfField;
        
        private ConversionDetailsTypeImageCoding imageCodingField;
        
        private int imageQualityField;
        
        private int imageResolutionField;
        
        private ScaleToType scaleToField;

        private ScaleToType scaleToMinField;
        
        private int scalingFlagsField;
        
        private int smoothFlagsField;
        
        private int renderFlagsField;
        
        private int enableALCConversionField;
        
        private ConversionDetailsTypePassword passwordField;
        
        private ConversionDetailsTypePDFACompliance pDFAComplianceField;
        
        private int attachSourceFileField;
        
        private ConversionDetailsTypePageOrientation pageOrientationField;
        
        private ConversionDetailsTypeOutputContent outputContentField;
        
        private string xsltField;
        
        private object advancedField;
        
        public ConversionDetailsType() {
            this.normalizePdfField = 0;
            this.imageCodingField = ConversionDetailsTypeImageCoding.ANY;
            this.imageQualityField = 75;
            this.imageResolutionField = 0;
            this.scaleToField = ScaleToType.UNSPECIFIED;
            this.scaleToMinField = ScaleToType.UNSPECIFIED;
            this.scalingFlagsField = 0;
            this.smoothFlagsField = 0;
            this.renderFlagsField = 0;
            this.enableALCConversionField = 0;
            this.pDFAComplianceField = ConversionDetailsTypePDFACompliance.PDFA1b;
            this.attachSourceFileField = 0;
            this.pageOrientationField = ConversionDetailsTypePageOrientation.DEFAULT;
            this.outputContentField = ConversionDetailsTypeOutputContent.CONVERTED;
            this.xsltField = "";
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int NormalizePdf {
            get {
                return this.normalizePdfField;
            }
            set {
                this.normalizePdfField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(ConversionDetailsTypeImageCoding.ANY)]
        public ConversionDetailsTypeImageCoding ImageCoding {
            get {
                return this.imageCodingField;
            }
            set {
                this.imageCodingField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(75)]
        public int ImageQuality {
            get {
                return this.imageQualityField;
            }
            set {
                this.imageQualityField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int ImageResolution {
            get {
                return this.imageResolutionField;
            }
            set {
                this.imageResolutionField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(ScaleToType.UNSPECIFIED)]
        public ScaleToType ScaleTo {
            get {
                return this.scaleToField;
            }
            set {
                this.scaleToField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(ScaleToType.UNSPECIFIED)]
        public ScaleToType ScaleToMin {
            get {
                return this.scaleToMinField;
            }
            set {
                this.scaleToMinField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int ScalingFlags {
            get {
                return this.scalingFlagsField;
            }
            set {
                this.scalingFlagsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int SmoothFlags {
            get {
                return this.smoothFlagsField;
            }
            set {
                this.smoothFlagsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int RenderFlags {
            get {
                return this.renderFlagsField;
            }
            set {
                this.renderFlagsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int EnableALCConversion {
            get {
                return this.enableALCConversionField;
            }
            set {
                this.enableALCConversionField = value;
            }
        }
        
        public ConversionDetailsTypePassword Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(ConversionDetailsTypePDFACompliance.PDFA1b)]
        public ConversionDetailsTypePDFACompliance PDFACompliance {
            get {
                return this.pDFAComplianceField;
            }
            set {
                this.pDFAComplianceField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int AttachSourceFile {
            get {
                return this.attachSourceFileField;
            }
            set {
                this.attachSourceFileField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(ConversionDetailsTypePageOrientation.DEFAULT)]
        public ConversionDetailsTypePageOrientation PageOrientation {
            get {
                return this.pageOrientationField;
            }
            set {
                this.pageOrientationField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(ConversionDetailsTypeOutputContent.CONVERTED)]
        public ConversionDetailsTypeOutputContent OutputContent {
            get {
                return this.outputContentField;
            }
            set {
                this.outputContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string Xslt {
            get {
                return this.xsltField;
            }
            set {
                this.xsltField = value;
            }
        }
        
        public object Advanced {
            get {
                return this.advancedField;
            }
            set {
                this.advancedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class ConversionDetailsTypePassword {
        
        private string logelementcontentField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute("log-element-content", DataType="integer")]
        public string logelementcontent {
            get {
                return this.logelementcontentField;
            }
            set {
                this.logelementcontentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="normalizedString")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextContentType {
        
        private string fileNameField;
        
        private string contentField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public string Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BinaryContentType {
        
        private string fileNameField;
        
        private byte[] contentField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CombineOptionsType {
        
        private CombineOptionsTypeCombineTo combineToField;
        
        private int waitTimeSecField;
        
        private bool waitTimeSecFieldSpecified;
        
        private ConversionDetailsType conversionDetailsField;
        
        public CombineOptionsTypeCombineTo CombineTo {
            get {
                return this.combineToField;
            }
            set {
                this.combineToField = value;
            }
        }
        
        public int WaitTimeSec {
            get {
                return this.waitTimeSecField;
            }
            set {
                this.waitTimeSecField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WaitTimeSecSpecified {
            get {
                return this.waitTimeSecFieldSpecified;
            }
            set {
                this.waitTimeSecFieldSpecified = value;
            }
        }
        
        public ConversionDetailsType ConversionDetails {
            get {
                return this.conversionDetailsField;
            }
            set {
                this.conversionDetailsField = value;
            }
        }
    }
}
