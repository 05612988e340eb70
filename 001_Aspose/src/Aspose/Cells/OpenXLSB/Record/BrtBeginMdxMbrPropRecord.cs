/*
 * Serializes member property metadata into record 376 as two four-byte integers: the member
 * unique-name index, then the property name index.
 */
using System;
using System.Text;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginMdxMbrPropRecord : XlsbRecord
    {
        public BrtBeginMdxMbrPropRecord(MdxPropertyMetaRecord d)
        {
            identifier = 376;
            int len = 8;
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(d.MemberUniqueNameIndex), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(d.PropertyNameIndex), 0, data, 4, 4);
        }
    }
}
