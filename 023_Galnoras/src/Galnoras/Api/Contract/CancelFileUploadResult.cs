using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="CancelFileUploadResponse">CancelFileUploadResponse</see>
    /// </summary>
    [DataContract]
    public class CancelFileUploadResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelFileUploadResult">CancelFileUploadResult</see> class
        /// </summary>
        public CancelFileUploadResult()
        {
        }
    }
}
