/*
 * Holds the import, attachment index and page list currently being processed, with -1 and null
 * meaning none selected yet.
 */
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    public class CurrentMsgInfo
    {
        public string currentImport = "";
        public int currentAttachment = -1;
        public List<int> currentPageList = null;

        public CurrentMsgInfo()
        {
            currentImport = "";
            currentAttachment = -1;
            currentPageList = null;
        }

    }

}
