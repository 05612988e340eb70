/*
 * Builds the byte record for a formatting revision: a shared prefix from RevisionRRD, a flag byte,
 * a 4-byte start index and a 4-byte length, then the affected areas written by
 * XlsbRevisionWriter.WriteSQREFS.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRFormatRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Workbook _Workbook;
        [Internal.Porting.CXXRawPointerMember]
        private RevisionFormat rf;

        internal XlsbBrtRRFormatRecord(Revisions.RevisionFormat rf, Workbook workbook)
        {
            this.identifier = 419;
            this._Workbook = workbook;
            this.rf = rf;
            Init();
        }

        private void Init()
        {
            // 27 fixed bytes plus 16 per area, so two areas give 59; a null or empty list adds
            // nothing.
            int len = 8 + 4 * 4 + 3;
            if (rf._AreaList != null && rf._AreaList.Count > 0)
            {
                len += 16 * rf._AreaList.Count;
            }

            this.data = new byte[len];

            RevisionRRD ein = new RevisionRRD(rf);
            int current = ein.Write(this.data);
            // 0x2 is set only together with 0x1, when the revision is a DXF format and has a
            // style; 0x4 marks a style format.
            byte flag = 0;
            if (rf.IsDxfFormat)
            {
                flag |= 0x1;
                if (rf._Style != null)
                {
                    flag |= 0x2;
                }
            }
            if (rf.IsStyleFormat)
                flag |= 0x4;

            this.data[current] = flag;
            current++;

            Array.Copy(BitConverter.GetBytes(rf.StartIndex), 0, this.data, current, 4);
            current += 4;
            Array.Copy(BitConverter.GetBytes(rf.Length), 0, this.data, current, 4);
            current += 4;

            XlsbRevisionWriter.WriteSQREFS(rf._AreaList, this.data, current);
        }
    }
}
