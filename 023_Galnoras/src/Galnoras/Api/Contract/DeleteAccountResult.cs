using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="DeleteAccountResponse">DeleteAccountResponse</see>
    /// </summary>
    [DataContract]
    public class DeleteAccountResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAccountResult">DeleteAccountResult</see> class
        /// </summary>
        public DeleteAccountResult()
        {
        }

        /// <summary>
        /// Gets or sets the account identifier
        /// </summary>
        [DataMember(Name = "account_id")]
        [XmlElement("account_id")]
        public decimal AccountId { get; set; }
    }
}
