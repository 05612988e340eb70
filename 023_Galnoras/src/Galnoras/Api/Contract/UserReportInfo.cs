using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Usage report for one user. The wire names come from the attribute strings, not the property
    /// names, so a property can be renamed freely, but changing a string breaks clients of both the
    /// XML and the data contract form. Every counter and date is nullable, so a missing value stays
    /// apart from a real zero, and readers must handle null.
    /// </summary>
    [DataContract]
    public class UserReportInfo : Result
    {
        /// <summary>
        /// The id is a decimal, like the ids in the other replies, so large values keep their exact
        /// value.
        /// </summary>
        [DataMember(Name = "id")]
        [XmlElement("id")]
        public decimal Id { get; set; }

        ///<summary>
        /// User name
        ///</summary>
        [XmlElement("user_name")]
        [DataMember(Name = "user_name")]
        public string Username { get; set; }

        /// <summary>
        /// Subscription plan name
        /// </summary>
        [XmlElement("plan")]
        [DataMember(Name = "plan")]
        public string SubscriptionPlan { get; set; }

        ///<summary>
        /// User sign up date
        ///</summary>
        [DataMember(Name = "signup_date")]
        [XmlElement("signup_date")]
        public DateTime? SignupDate { get; set; }

        ///<summary>
        /// Is this account verified
        ///</summary>
        [XmlElement("is_verified")]
        [DataMember(Name = "is_verified")]
        public int? IsVerified { get; set; }

        ///<summary>
        /// Active package users count
        ///</summary>
        [XmlElement("user_count")]
        [DataMember(Name = "user_count")]
        public int? UserCount { get; set; }

        ///<summary>
        /// Document count
        ///</summary>
        [XmlElement("document_count")]
        [DataMember(Name = "document_count")]
        public int? DocumentCount { get; set; }

        ///<summary>
        /// Overall used tokens count during all users existence
        ///</summary>
        [DataMember(Name = "tokens_user")]
        [XmlElement("tokens_user")]
        public int? DocumentTokensUsed { get; set; }

        ///<summary>
        /// Document views count
        ///</summary>
        [DataMember(Name = "documents_viewed")]
        [XmlElement("documents_viewed")]
        public int? DocumentsViewed { get; set; }

        ///<summary>
        /// Document convertations count
        ///</summary>
        [XmlElement("documents_converted")]
        [DataMember(Name = "documents_converted")]
        public int? DocumentsConverted { get; set; }

        ///<summary>
        /// Document assembling count
        ///</summary>
        [XmlElement("documents_assembled")]
        [DataMember(Name = "documents_assembled")]
        public int? DocumentsAssembled { get; set; }

        ///<summary>
        /// Document prints count
        ///</summary>
        [DataMember(Name = "documents_printed")]
        [XmlElement("documents_printed")]
        public int? DocumentsPrinted { get; set; }

        ///<summary>
        /// Questionnaire count
        ///</summary>
        [XmlElement("questionnaires_created")]
        [DataMember(Name = "questionnaires_created")]
        public int? QuestionnairesCreated { get; set; }

        ///<summary>
        /// Envelope count
        ///</summary>
        [XmlElement("envelopes_created")]
        [DataMember(Name = "envelopes_created")]
        public int? EnvelopesCreated { get; set; }

        ///<summary>
        /// Form count
        ///</summary>
        [XmlElement("forms_created")]
        [DataMember(Name = "forms_created")]
        public int? FormsCreated { get; set; }

        ///<summary>
        /// Signed forms count
        ///</summary>
        [DataMember(Name = "forms_signed")]
        [XmlElement("forms_signed")]
        public int? FormsSigned { get; set; }

        ///<summary>
        /// Job count
        ///</summary>
        [XmlElement("job_count")]
        [DataMember(Name = "job_count")]
        public int? JobCount { get; set; }

        ///<summary>
        /// Used space (in bytes)
        ///</summary>
        [DataMember(Name = "space_used")]
        [XmlElement("space_used")]
        public long? SpaceUsed { get; set; }

        ///<summary>
        /// Last signin date
        ///</summary>
        [DataMember(Name = "signin_date")]
        [XmlElement("signin_date")]
        public DateTime? SigninDate { get; set; }

        ///<summary>
        /// Signin count
        ///</summary>
        [DataMember(Name = "signin_count")]
        [XmlElement("signin_count")]
        public long? SigninCount { get; set; }

        ///<summary>
        ///  Embedded document viewings count
        ///</summary>
        [XmlElement("embedded_documents_viewed")]
        [DataMember(Name = "embedded_documents_viewed")]
        public long? EmbeddedDocumentsViewed { get; set; }
    }
}
