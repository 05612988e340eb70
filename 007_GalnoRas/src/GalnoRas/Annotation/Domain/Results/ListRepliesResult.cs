using System.Xml.Serialization;

namespace GalnoRas.Annotation.Domain.Results
{
    /// <summary>
    /// Describes result of request to replies list
    /// </summary>
    public class ListRepliesResult : Result
    {
        /// <summary>
        /// GUID of the annotation.
        /// </summary>
        [XmlElement("annotationGuid")]
        public string AnnotationGuid { 
            get;
            set; }

        /// <summary>
        /// List of all annotation replies.      
        /// </summary>
        [XmlElement("replies")]
        public AnnotationReplyInfo[] Replies { 
            // Replies are written as repeated replies elements, the same shape DeleteReplyResult
            // uses.
            get;
            set; }
    }
}
