using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Metrics contract
    /// </summary>
    [DataContract(Name = "metrics")]
    public class SystemMetrics
    {
        /// <summary>
        /// Users
        /// </summary>
		[XmlElement("users")]
        [DataMember(Name = "users")]
        public int TotalUsers { get; set; }

        /// <summary>
        /// Documents
        /// </summary>
		[DataMember(Name = "documents")]
        [XmlElement("documents")]
        public int TotalDocuments { get; set; }

        /// <summary>
        /// Views
        /// </summary>
		[XmlElement("views")]
        [DataMember(Name = "views")]
        public int TotalViewes { get; set; }

        /// <summary>
        /// Conversions
        /// </summary>
		[XmlElement("conversions")]
        [DataMember(Name = "conversions")]
        public int TotalConversions { get; set; }

        /// <summary>
        /// Assemblies
        /// </summary>
		[XmlElement("assemblies")]
        [DataMember(Name = "assemblies")]
        public int TotalAssemblies { get; set; }

        /// <summary>
        /// Questionnaires
        /// </summary>
		[DataMember(Name = "questionnaires")]
        [XmlElement("questionnaires")]
        public int TotalQuestionnaires { get; set; }

        /// <summary>
        /// Shared Documents
        /// </summary>
		[XmlElement("shared_docs")]
        [DataMember(Name = "shared_docs")]
        public int TotalSharedDocuments { get; set; }

        /// <summary>
        /// Shared Folders
        /// </summary>
		[DataMember(Name = "shared_folders")]
        [XmlElement("shared_folders")]
        public int TotalSharedFolders { get; set; }

        /// <summary>
        /// Envelopes
        /// </summary>
		[XmlElement("envelopes")]
        [DataMember(Name = "envelopes")]
        public int TotalEnvelopes { get; set; }

        /// <summary>
        /// Signatures
        /// </summary>
		[DataMember(Name = "signatures")]
        [XmlElement("signatures")]
        public int TotalSignatures { get; set; }

        /// <summary>
        /// Forms
        /// </summary>
		[DataMember(Name = "forms")]
        [XmlElement("forms")]
        public int TotalForms { get; set; }

        /// <summary>
        /// Signed Forms
        /// </summary>
		[XmlElement("signed_forms")]
        [DataMember(Name = "signed_forms")]
        public int TotalSignedForms { get; set; }


        /// <summary>
        /// Comparisons
        /// </summary>
		[XmlElement("comparisons")]
        [DataMember(Name = "comparisons")]
        public int TotalComparisons { get; set; }

        /// <summary>
        /// Annotation Sessions
        /// </summary>
		[DataMember(Name = "annotation_sessions")]
        [XmlElement("annotation_sessions")]
        public int TotalAnnotationSessions { get; set; }

        /// <summary>
        /// Annotations
        /// </summary>
		[DataMember(Name = "annotations")]
        [XmlElement("annotations")]
        public int TotalAnnotations { get; set; }

        /// <summary>
        /// Annotation Replies
        /// </summary>
		[XmlElement("annotation_replies")]
        [DataMember(Name = "annotation_replies")]
        public int TotalAnnotationReplies { get; set; }
    }
}
