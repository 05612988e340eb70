using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Document access info
    /// </summary>
    [DataContract]
    public class DocumentAccessInfoResult : SharedDocumentInfo, IResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentAccessInfoResult"/> class
        /// </summary>
        public DocumentAccessInfoResult()
        {
        }
    }
}
