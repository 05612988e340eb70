/*
 * Reads one protobuf-encoded sheet record into an existing Worksheet and its inner page setup. The
 * constructor binds the sheet, caches its page setup and keeps the component info, so Read can
 * only run after construction. Read loops over tagged fields until it meets field index 0. It
 * writes the name, orientation, print order and margins straight to the sheet. It keeps drawable
 * references, the autofit flag and the guide storage reference on this object. The first page
 * number is applied last, and only once its flag has been read.
 */
using System.Collections.Generic;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class TnSheetArchive
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet sheet;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private PageSetup pageSetup;

        /// <summary>
        /// Starts empty and is filled by Read in the order the references appear in the stream.
        /// </summary>
        internal List<TSPReference> drawable_infos;
        internal bool is_autofit_on;
        internal TSPReference userDefinedGuideStorage;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TspComponentInfo curComponentInfo;

        internal TnSheetArchive(Worksheet sheet, TspComponentInfo curComponentInfo)
        {
            this.sheet = sheet;
            this.pageSetup = sheet.InnerPageSetup;
            this.drawable_infos = new List<TSPReference>();
            this.curComponentInfo = curComponentInfo;
        }

        internal void Read(ImpProtobuf impProtobuf)
        {
            // Fields 11 and 12 may come in either order, so both are buffered here. The value is
            // applied at the end only if the flag was true; otherwise it is discarded.
            bool hasFirstPageNumber = false;
            int firstPageNumber = -1;
            while (true)
            {
                var tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    // Field index 0 ends the message and is the only way out of the loop, so
                    // deferred settings must be applied here.
                    case 0:
                        if (hasFirstPageNumber)
                        {
                            pageSetup.FirstPageNumber = firstPageNumber;
                        }
                        return;
                    case 1:
                        {
                            string name = sheet.CheckSheetName(impProtobuf.ReadString(), false);
                            sheet.Name = name;
                            break;
                        }
                    case 2:
                        drawable_infos.Add(TSPReference.Read(impProtobuf));
                        break;
                    case 3:
                        // A true value gives Portrait and a false value gives Landscape.
                        pageSetup.Orientation = impProtobuf.ReadBool() ? PageOrientationType.Portrait : PageOrientationType.Landscape;
                        break;
                    case 6:
                        is_autofit_on = impProtobuf.ReadBool();
                        break;
                    case 8:
                        // Only enum value 0 gives DownThenOver; any other value, not just 1, gives
                        // OverThenDown.
                        pageSetup.Order = impProtobuf.ReadEnum() == 0 ? PrintOrderType.DownThenOver : PrintOrderType.OverThenDown;
                        break;
                    case 10:
                        ReadTsdEdgeInsetsArchive(impProtobuf);
                        break;
                    case 11:
                        hasFirstPageNumber = impProtobuf.ReadBool();
                        break;
                    case 12:
                        firstPageNumber = impProtobuf.ReadInt32();
                        break;
                    case 13:
                        // Header and footer margins arrive as floats in points and are stored in
                        // inches.
                        pageSetup.HeaderMarginInch = UnitHelper.PtToInch(impProtobuf.ReadFloat());
                        break;
                    case 14:
                        pageSetup.FooterMarginInch = UnitHelper.PtToInch(impProtobuf.ReadFloat());
                        break;
                    case 15:
                    // Fields 15 and 16 are read past without being stored, the same as
                    // unrecognised fields.
                    case 16:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                    case 17:
                        userDefinedGuideStorage = TSPReference.Read(impProtobuf);
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }


        /// <summary>
        /// Reads the nested inset message holding the top, left, bottom and right margins in
        /// points. Each is converted to inches on the page setup. Like Read, it stops at a tag
        /// whose field index is 0.
        /// </summary>
        private void ReadTsdEdgeInsetsArchive(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                var tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1:
                        pageSetup.TopMarginInch = UnitHelper.PtToInch(impProtobuf.ReadFloat());
                        break;
                    case 2:
                        pageSetup.LeftMarginInch = UnitHelper.PtToInch(impProtobuf.ReadFloat());
                        break;
                    case 3:
                        pageSetup.BottomMarginInch = UnitHelper.PtToInch(impProtobuf.ReadFloat());
                        break;
                    case 4:
                        pageSetup.RightMarginInch = UnitHelper.PtToInch(impProtobuf.ReadFloat());
                        break;
                    default:
                        impProtobuf.SkipField(tag.WireType);
                        break;
                }
            }
        }
    }
}
