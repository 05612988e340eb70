using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Compress request result
    /// </summary>
    [DataContract]
    public class CompressRequestResult : DocumentIdentity, IResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompressRequestResult"/> class
        /// </summary>
        public CompressRequestResult()
        {
        }
    }
}
