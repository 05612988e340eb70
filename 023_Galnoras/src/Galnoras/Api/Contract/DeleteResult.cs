using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="DeleteResponse">DeleteResponse</see>
    /// </summary>
    [DataContract]
    public class DeleteResult : Result
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteResult">DeleteResult</see> class
        /// </summary>
        public DeleteResult()
        {
        }
    }
}
