using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// The result part of the <see cref="DeleteAccountUserResponse">DeleteAccountUserResponse</see>
    /// </summary>
    [DataContract]
    public class DeleteAccountUserResult : UserIdentity, IResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAccountUserResult">DeleteAccountUserResult</see> class
        /// </summary>
        public DeleteAccountUserResult()
        {
        }
    }
}
