using System.Linq;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    /// <summary>
    /// Placeholder info with the fixed TransferID "Empty", an empty correlation and lock status 0.
    /// </summary>
    public class EmptyMessageInfo : MessageInfoEx
    {
        /// <summary>
        /// Used for message locks when the message is moved from one destination to the another destination
        /// </summary>
        public EmptyMessageInfo()
        {
            this.TransferID = "Empty";
            this.Correlation = "";
            this.LockStatus = 0;
        }
    }
}
