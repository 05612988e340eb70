/*
 * Holds a name's text, its ReferTo string and its worksheet, plus two defined-name strings; every
 * field starts null.
 */
using System;
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
    internal class DataName
    {
        //for name
        internal String Name = null;
        internal String ReferTo = null;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet SheetRef = null;
        //for defined-name
        internal string WorkbookParameterString = null;
        internal string PublishToServerString = null;
        
    }
}
