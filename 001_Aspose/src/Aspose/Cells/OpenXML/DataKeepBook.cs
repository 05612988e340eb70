/*
 * Workbook-level values kept from a loaded file, with a back reference to the owning DataKeepWhole
 * set at construction.
 */
using Aspose.Cells.Except;
using System.Collections;

namespace Aspose.Cells.OpenXML
{
    //Some Info save in Book will save here
    internal class DataKeepBook
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal DataKeepWhole DataKeepWhole;

        internal string DefaultThemeVersion = null;
        
        internal bool PublishItems = false;
        
        internal ArrayList KeepRelInfoList = new ArrayList();

        /// <summary>
        /// Stays null until root attributes are kept, so readers must check it first.
        /// </summary>
        internal System.Collections.SortedList KeepRootAttrList = null;

        internal Hashtable ExtMap = new Hashtable();
        internal DataKeepBook(DataKeepWhole dataKeepWhole)
        {

            DataKeepWhole = dataKeepWhole;

        }
    }
}
