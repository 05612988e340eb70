using System.Collections.Generic;

using Galtarix.PRINOLOR.ImportConnector.Scripting;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Splitting hook for scripts. Each MsgSubdivision returned by GetMessageParts stands for one
    /// output message.
    /// </summary>
    public interface ISplitMessage : IReRouteScript
    {
        /// <summary>
        /// Method called when the script has been processed and the message has been split (using ReRouteMessage in the script).
        /// This is the entry to the interface. This method is expected to produce a list of MsgSubdivisions - one for each
        /// expected output message.
        /// </summary>
        /// <returns></returns>
        List<MsgSubdivision> GetMessageParts();
    }
}
