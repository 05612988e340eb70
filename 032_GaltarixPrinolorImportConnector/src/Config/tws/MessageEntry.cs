using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;


namespace Galtarix.PRINOLOR.ImportConnector.Config.tws {
    
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryType {
        
        private byte[] correlationField;
        
        private MessageEntryGeneralType generalField;
        
        private MessageEntryReceptionType receptionField;
        
        private MessageEntryRoutingType routingField;
        
        private MessageEntryDeliveryType deliveryField;
        
        private MessageEntryStateType stateField;
        
        private MessageEntryRootXmlType rootXmlField;
        
        private ExtensionFieldType[] extensionFieldField;
        
        private RecipientType originatorField;
        
        private RecipientType recipientField;
        
        private ExtensionType extensionsField;
        
        [XmlElementAttribute(DataType="base64Binary")]
        public byte[] Correlation {
            get {
                return this.correlationField;
            }
            set {
                this.correlationField = value;
            }
        }
        
        public MessageEntryGeneralType General {
            get {
                return this.generalField;
            }
            set {
                this.generalField = value;
            }
        }
        
        public MessageEntryReceptionType Reception {
            get {
                return this.receptionField;
            }
            set {
                this.receptionField = value;
            }
        }
        
        public MessageEntryRoutingType Routing {
            get {
                return this.routingField;
            }
            set {
                this.routingField = value;
            }
        }
        
        public MessageEntryDeliveryType Delivery {
            get {
                return this.deliveryField;
            }
            set {
                this.deliveryField = value;
            }
        }
        
        public MessageEntryStateType State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public MessageEntryRootXmlType RootXml {
            get {
                return this.rootXmlField;
            }
            set {
                this.rootXmlField = value;
            }
        }
        
        [XmlElementAttribute("ExtensionField")]
        public ExtensionFieldType[] ExtensionField {
            get {
                return this.extensionFieldField;
            }
            set {
                this.extensionFieldField = value;
            }
        }
        
        public RecipientType Originator {
            get {
                return this.originatorField;
            }
            set {
                this.originatorField = value;
            }
        }
        
        public RecipientType Recipient {
            get {
                return this.recipientField;
            }
            set {
                this.recipientField = value;
            }
        }
        
        public ExtensionType Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryGeneralType {
        
        private string messageIDField;
        
        private string ownerReferenceField;
        
        private string customField1Field;
        
        private string customField2Field;
        
        private string customField3Field;
        
        private string customField4Field;
        
        private string namePostedField;
        
        private string fileNameField;
        
        private string subjectField;
        
        private int pagesField;
        
        private bool docClassTextField;
        
        private bool docClassImageField;
        
        private bool docClassBinaryField;
        
        private bool docClassVoiceField;
        
        private MessageEntryGeneralTypeTrigger triggerField;
        
        private bool fromActionField;
        
        private bool fromLeastCostRoutingField;
        
        private MessageEntryGeneralExtensionsType extensionsField;
        
        public MessageEntryGeneralType() {
            this.pagesField = 0;
            this.docClassTextField = false;
            this.docClassImageField = false;
            this.docClassBinaryField = false;
            this.docClassVoiceField = false;
            this.triggerField = MessageEntryGeneralTypeTrigger.MESSAGE;
            this.fromActionField = false;
            this.fromLeastCostRoutingField = false;
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OwnerReference {
            get {
                return this.ownerReferenceField;
            }
            set {
                this.ownerReferenceField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string CustomField1 {
            get {
                return this.customField1Field;
            }
            set {
                this.customField1Field = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string CustomField2 {
            get {
                return this.customField2Field;
            }
            set {
                this.customField2Field = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string CustomField3 {
            get {
                return this.customField3Field;
            }
            set {
                this.customField3Field = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string CustomField4 {
            get {
                return this.customField4Field;
            }
            set {
                this.customField4Field = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string NamePosted {
            get {
                return this.namePostedField;
            }
            set {
                this.namePostedField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
        
        [DefaultValueAttribute(0)]
        public int Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool DocClassText {
            get {
                return this.docClassTextField;
            }
            set {
                this.docClassTextField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool DocClassImage {
            get {
                return this.docClassImageField;
            }
            set {
                this.docClassImageField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool DocClassBinary {
            get {
                return this.docClassBinaryField;
            }
            set {
                this.docClassBinaryField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool DocClassVoice {
            get {
                return this.docClassVoiceField;
            }
            set {
                this.docClassVoiceField = value;
            }
        }
        
        [DefaultValueAttribute(MessageEntryGeneralTypeTrigger.MESSAGE)]
        public MessageEntryGeneralTypeTrigger Trigger {
            get {
                return this.triggerField;
            }
            set {
                this.triggerField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool FromAction {
            get {
                return this.fromActionField;
            }
            set {
                this.fromActionField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool FromLeastCostRouting {
            get {
                return this.fromLeastCostRoutingField;
            }
            set {
                this.fromLeastCostRoutingField = value;
            }
        }
        
        public MessageEntryGeneralExtensionsType Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryGeneralExtensionsType {
        
        private string transferIDField;
        
        private string transferSourceIDField;
        
        private ExtensionType e1Field;
        
        private ExtensionType e2Field;
        
        private ExtensionType e3Field;
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string TransferID {
            get {
                return this.transferIDField;
            }
            set {
                this.transferIDField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string TransferSourceID {
            get {
                return this.transferSourceIDField;
            }
            set {
                this.transferSourceIDField = value;
            }
        }
        
        public ExtensionType E1 {
            get {
                return this.e1Field;
            }
            set {
                this.e1Field = value;
            }
        }
        
        public ExtensionType E2 {
            get {
                return this.e2Field;
            }
            set {
                this.e2Field = value;
            }
        }
        
        public ExtensionType E3 {
            get {
                return this.e3Field;
            }
            set {
                this.e3Field = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryReceptionType {
        
        private bool completeField;
        
        private bool completeFieldSpecified;
        
        private int errorLevelField;
        
        private string errorCategoryField;
        
        private string errorCodeField;
        
        private string errorTextField;
        
        private string tSIField;
        
        private System.DateTime timeStartField;
        
        private System.DateTime timeEndField;
        
        private bool timeEndFieldSpecified;
        
        private string callerIdField;
        
        private string extensionField;
        
        private string channelField;
        
        private string serverField;
        
        private ExtensionType extensionsField;
        
        public bool Complete {
            get {
                return this.completeField;
            }
            set {
                this.completeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CompleteSpecified {
            get {
                return this.completeFieldSpecified;
            }
            set {
                this.completeFieldSpecified = value;
            }
        }
        
        public int ErrorLevel {
            get {
                return this.errorLevelField;
            }
            set {
                this.errorLevelField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string ErrorCategory {
            get {
                return this.errorCategoryField;
            }
            set {
                this.errorCategoryField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string ErrorText {
            get {
                return this.errorTextField;
            }
            set {
                this.errorTextField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string TSI {
            get {
                return this.tSIField;
            }
            set {
                this.tSIField = value;
            }
        }
        
        public System.DateTime TimeStart {
            get {
                return this.timeStartField;
            }
            set {
                this.timeStartField = value;
            }
        }
        
        public System.DateTime TimeEnd {
            get {
                return this.timeEndField;
            }
            set {
                this.timeEndField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool TimeEndSpecified {
            get {
                return this.timeEndFieldSpecified;
            }
            set {
                this.timeEndFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string CallerId {
            get {
                return this.callerIdField;
            }
            set {
                this.callerIdField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Channel {
            get {
                return this.channelField;
            }
            set {
                this.channelField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
        
        public ExtensionType Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryRoutingType {
        
        private string originatorStringField;
        
        private string originatorInfoField;
        
        private string originatorServiceField;
        
        private string originatorGroupField;
        
        private string recipientNameField;
        
        private string recipientStringField;
        
        private string recipientInfoField;
        
        private string recipientServiceField;
        
        private string recipientGroupField;
        
        private string originalRecipientListField;
        
        private string originalRecipientInfoField;
        
        private string originalRecipientServiceField;
        
        private string normalizedOriginatorField;
        
        private string normalizedAddressField;
        
        private string localizedAddressField;
        
        private string nodeListField;
        
        private int recipientIndexField;
        
        private MessageEntryRoutingTypeExtensions extensionsField;
        
        public MessageEntryRoutingType() {
            this.recipientIndexField = 0;
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginatorString {
            get {
                return this.originatorStringField;
            }
            set {
                this.originatorStringField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginatorInfo {
            get {
                return this.originatorInfoField;
            }
            set {
                this.originatorInfoField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginatorService {
            get {
                return this.originatorServiceField;
            }
            set {
                this.originatorServiceField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginatorGroup {
            get {
                return this.originatorGroupField;
            }
            set {
                this.originatorGroupField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string RecipientName {
            get {
                return this.recipientNameField;
            }
            set {
                this.recipientNameField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string RecipientString {
            get {
                return this.recipientStringField;
            }
            set {
                this.recipientStringField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string RecipientInfo {
            get {
                return this.recipientInfoField;
            }
            set {
                this.recipientInfoField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string RecipientService {
            get {
                return this.recipientServiceField;
            }
            set {
                this.recipientServiceField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string RecipientGroup {
            get {
                return this.recipientGroupField;
            }
            set {
                this.recipientGroupField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginalRecipientList {
            get {
                return this.originalRecipientListField;
            }
            set {
                this.originalRecipientListField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginalRecipientInfo {
            get {
                return this.originalRecipientInfoField;
            }
            set {
                this.originalRecipientInfoField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string OriginalRecipientService {
            get {
                return this.originalRecipientServiceField;
            }
            set {
                this.originalRecipientServiceField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string NormalizedOriginator {
            get {
                return this.normalizedOriginatorField;
            }
            set {
                this.normalizedOriginatorField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string NormalizedAddress {
            get {
                return this.normalizedAddressField;
            }
            set {
                this.normalizedAddressField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string LocalizedAddress {
            get {
                return this.localizedAddressField;
            }
            set {
                this.localizedAddressField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string NodeList {
            get {
                return this.nodeListField;
            }
            set {
                this.nodeListField = value;
            }
        }
        
        [DefaultValueAttribute(0)]
        public int RecipientIndex {
            get {
                return this.recipientIndexField;
            }
            set {
                this.recipientIndexField = value;
            }
        }
        
        public MessageEntryRoutingTypeExtensions Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryRoutingTypeExtensions {
        
        private string importFolderField;
        
        private ExtensionType e1Field;
        
        private ExtensionType e2Field;
        
        private ExtensionType e3Field;
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string ImportFolder {
            get {
                return this.importFolderField;
            }
            set {
                this.importFolderField = value;
            }
        }
        
        public ExtensionType E1 {
            get {
                return this.e1Field;
            }
            set {
                this.e1Field = value;
            }
        }
        
        public ExtensionType E2 {
            get {
                return this.e2Field;
            }
            set {
                this.e2Field = value;
            }
        }
        
        public ExtensionType E3 {
            get {
                return this.e3Field;
            }
            set {
                this.e3Field = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryDeliveryType {
        
        private string typeField;
        
        private int priorityField;
        
        private string costCenterField;
        
        private System.DateTime intendedSendTimeField;
        
        private System.DateTime latestDeliveryTimeField;
        
        private bool latestDeliveryTimeFieldSpecified;
        
        private System.DateTime scheduledSendTimeField;
        
        private bool scheduledSendTimeFieldSpecified;
        
        private System.DateTime timeStartField;
        
        private bool timeStartFieldSpecified;
        
        private System.DateTime timeEndField;
        
        private bool timeEndFieldSpecified;
        
        private bool suspectedDuplicationField;
        
        private string errorCodeField;
        
        private string noteField;
        
        private string lastUserActionField;
        
        private string docNumberField;
        
        private string costField;
        
        private string durationField;
        
        private string pagesSentField;
        
        private string pagesSentTotalField;
        
        private string channelField;
        
        private string serverField;
        
        private MessageEntryDeliveryExtensionsType extensionsField;
        
        public MessageEntryDeliveryType() {
            this.typeField = "TO";
            this.priorityField = 1;
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        [DefaultValueAttribute("TO")]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [DefaultValueAttribute(1)]
        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string CostCenter {
            get {
                return this.costCenterField;
            }
            set {
                this.costCenterField = value;
            }
        }
        
        public System.DateTime IntendedSendTime {
            get {
                return this.intendedSendTimeField;
            }
            set {
                this.intendedSendTimeField = value;
            }
        }
        
        public System.DateTime LatestDeliveryTime {
            get {
                return this.latestDeliveryTimeField;
            }
            set {
                this.latestDeliveryTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool LatestDeliveryTimeSpecified {
            get {
                return this.latestDeliveryTimeFieldSpecified;
            }
            set {
                this.latestDeliveryTimeFieldSpecified = value;
            }
        }
        
        public System.DateTime ScheduledSendTime {
            get {
                return this.scheduledSendTimeField;
            }
            set {
                this.scheduledSendTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ScheduledSendTimeSpecified {
            get {
                return this.scheduledSendTimeFieldSpecified;
            }
            set {
                this.scheduledSendTimeFieldSpecified = value;
            }
        }
        
        public System.DateTime TimeStart {
            get {
                return this.timeStartField;
            }
            set {
                this.timeStartField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool TimeStartSpecified {
            get {
                return this.timeStartFieldSpecified;
            }
            set {
                this.timeStartFieldSpecified = value;
            }
        }
        
        public System.DateTime TimeEnd {
            get {
                return this.timeEndField;
            }
            set {
                this.timeEndField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool TimeEndSpecified {
            get {
                return this.timeEndFieldSpecified;
            }
            set {
                this.timeEndFieldSpecified = value;
            }
        }
        
        public bool SuspectedDuplication {
            get {
                return this.suspectedDuplicationField;
            }
            set {
                this.suspectedDuplicationField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string ErrorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string LastUserAction {
            get {
                return this.lastUserActionField;
            }
            set {
                this.lastUserActionField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string DocNumber {
            get {
                return this.docNumberField;
            }
            set {
                this.docNumberField = value;
            }
        }
        
        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string PagesSent {
            get {
                return this.pagesSentField;
            }
            set {
                this.pagesSentField = value;
            }
        }
        
        [XmlElementAttribute(DataType="nonNegativeInteger")]
        public string PagesSentTotal {
            get {
                return this.pagesSentTotalField;
            }
            set {
                this.pagesSentTotalField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Channel {
            get {
                return this.channelField;
            }
            set {
                this.channelField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string Server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
        
        public MessageEntryDeliveryExtensionsType Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryDeliveryExtensionsType {
        
        private int terminationFlagsField;
        
        private bool terminationFlagsFieldSpecified;
        
        private int optionFlagsField;
        
        private bool optionFlagsFieldSpecified;
        
        private MessageEntryDeliveryExtensionsTypeFaxResolution faxResolutionField;
        
        private MessageEntryDeliveryExtensionsTypeSendingCopy sendingCopyField;
        
        private string headerLineField;
        
        private MessageEntryDeliveryExtensionsTypeDeliveryNotification deliveryNotificationField;
        
        private MessageEntryDeliveryExtensionsTypeArchive archiveField;
        
        private bool archiveFieldSpecified;
        
        private int removeEnvelopAsapField;
        
        private bool removeEnvelopAsapFieldSpecified;
        
        private int registeredMessageField;
        
        private bool registeredMessageFieldSpecified;
        
        private ExtensionType e1Field;
        
        private ExtensionType e2Field;
        
        private ExtensionType e3Field;
        
        public MessageEntryDeliveryExtensionsType() {
            this.faxResolutionField = MessageEntryDeliveryExtensionsTypeFaxResolution.FINE;
            this.sendingCopyField = MessageEntryDeliveryExtensionsTypeSendingCopy.NO;
            this.deliveryNotificationField = MessageEntryDeliveryExtensionsTypeDeliveryNotification.NO;
        }
        
        public int TerminationFlags {
            get {
                return this.terminationFlagsField;
            }
            set {
                this.terminationFlagsField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool TerminationFlagsSpecified {
            get {
                return this.terminationFlagsFieldSpecified;
            }
            set {
                this.terminationFlagsFieldSpecified = value;
            }
        }
        
        public int OptionFlags {
            get {
                return this.optionFlagsField;
            }
            set {
                this.optionFlagsField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool OptionFlagsSpecified {
            get {
                return this.optionFlagsFieldSpecified;
            }
            set {
                this.optionFlagsFieldSpecified = value;
            }
        }
        
        [DefaultValueAttribute(MessageEntryDeliveryExtensionsTypeFaxResolution.FINE)]
        public MessageEntryDeliveryExtensionsTypeFaxResolution FaxResolution {
            get {
                return this.faxResolutionField;
            }
            set {
                this.faxResolutionField = value;
            }
        }
        
        [DefaultValueAttribute(MessageEntryDeliveryExtensionsTypeSendingCopy.NO)]
        public MessageEntryDeliveryExtensionsTypeSendingCopy SendingCopy {
            get {
                return this.sendingCopyField;
            }
            set {
                this.sendingCopyField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string HeaderLine {
            get {
                return this.headerLineField;
            }
            set {
                this.headerLineField = value;
            }
        }
        
        [DefaultValueAttribute(MessageEntryDeliveryExtensionsTypeDeliveryNotification.NO)]
        public MessageEntryDeliveryExtensionsTypeDeliveryNotification DeliveryNotification {
            get {
                return this.deliveryNotificationField;
            }
            set {
                this.deliveryNotificationField = value;
            }
        }
        
        public MessageEntryDeliveryExtensionsTypeArchive Archive {
            get {
                return this.archiveField;
            }
            set {
                this.archiveField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool ArchiveSpecified {
            get {
                return this.archiveFieldSpecified;
            }
            set {
                this.archiveFieldSpecified = value;
            }
        }
        
        public int RemoveEnvelopAsap {
            get {
                return this.removeEnvelopAsapField;
            }
            set {
                this.removeEnvelopAsapField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool RemoveEnvelopAsapSpecified {
            get {
                return this.removeEnvelopAsapFieldSpecified;
            }
            set {
                this.removeEnvelopAsapFieldSpecified = value;
            }
        }
        
        public int RegisteredMessage {
            get {
                return this.registeredMessageField;
            }
            set {
                this.registeredMessageField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool RegisteredMessageSpecified {
            get {
                return this.registeredMessageFieldSpecified;
            }
            set {
                this.registeredMessageFieldSpecified = value;
            }
        }
        
        public ExtensionType E1 {
            get {
                return this.e1Field;
            }
            set {
                this.e1Field = value;
            }
        }
        
        public ExtensionType E2 {
            get {
                return this.e2Field;
            }
            set {
                this.e2Field = value;
            }
        }
        
        public ExtensionType E3 {
            get {
                return this.e3Field;
            }
            set {
                this.e3Field = value;
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class MessageEntryStateType {
        
        private int stateIntField;
        
        private string stateStringField;
        
        private bool deferredField;
        
        private bool remoteField;
        
        private bool deliveredField;
        
        private bool terminatedField;
        
        private bool historicField;
        
        private int openRetriesField;
        
        private bool openRetriesFieldSpecified;
        
        private int alternativeAddressesField;
        
        private bool alternativeAddressesFieldSpecified;
        
        private ExtensionType extensionsField;
        
        public MessageEntryStateType() {
            this.deferredField = false;
            this.remoteField = false;
            this.deliveredField = false;
            this.terminatedField = false;
            this.historicField = false;
        }
        
        public int StateInt {
            get {
                return this.stateIntField;
            }
            set {
                this.stateIntField = value;
            }
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string StateString {
            get {
                return this.stateStringField;
            }
            set {
                this.stateStringField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool Deferred {
            get {
                return this.deferredField;
            }
            set {
                this.deferredField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool Remote {
            get {
                return this.remoteField;
            }
            set {
                this.remoteField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool Delivered {
            get {
                return this.deliveredField;
            }
            set {
                this.deliveredField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool Terminated {
            get {
                return this.terminatedField;
            }
            set {
                this.terminatedField = value;
            }
        }
        
        [DefaultValueAttribute(false)]
        public bool Historic {
            get {
                return this.historicField;
            }
            set {
                this.historicField = value;
            }
        }
        
        public int OpenRetries {
            get {
                return this.openRetriesField;
            }
            set {
                this.openRetriesField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool OpenRetriesSpecified {
            get {
                return this.openRetriesFieldSpecified;
            }
            set {
                this.openRetriesFieldSpecified = value;
            }
        }
        
        public int AlternativeAddresses {
            get {
                return this.alternativeAddressesField;
            }
            set {
                this.alternativeAddressesField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool AlternativeAddressesSpecified {
            get {
                return this.alternativeAddressesFieldSpecified;
            }
            set {
                this.alternativeAddressesFieldSpecified = value;
            }
        }
        
        public ExtensionType Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
}
