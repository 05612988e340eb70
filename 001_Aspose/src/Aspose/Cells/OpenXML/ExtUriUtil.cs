/*
 * Holds braced GUID strings for extension-list entries, plus four static helpers. HasDataModel,
 * HasWorkbookPr14 and HasWorkbookPr15 each return a bool computed only from fields of the
 * workbook, its data model or its settings, and GetPivotCachesUri maps an XmlnsType to one of the
 * constants. The methods keep no state, so they can be called in any order.
 */
using System;
using System.Linq;

namespace Aspose.Cells.OpenXML
{
    //extLst
    class ExtUriUtil
    {
        /// <summary>
        /// Each value is a braced GUID string, and most names end in 14, 15 or 16, many in pairs
        /// such as PivotCaches14 and PivotCaches15; the mixed case of the hex digits is part of
        /// each value, so an ordinal comparison matches only that exact spelling.
        /// </summary>
        internal const string PivotCaches14 = "{876F7934-8845-4945-9796-88D515C7AA90}";
        internal const string PivotCaches15 = "{841E416B-1EF1-43b6-AB56-02D37102CBD5}";
        internal const string PivotTableReferences15 = "{983426D0-5260-488c-9760-48F4B6AC55F4}";
        internal const string WorkbookPr14 = "{79F54976-1DA5-4618-B147-4CDE4B953A38}";
        internal const string WorkbookPr15 = "{140A7094-0E35-4892-8432-C4D2E57EDEB5}";
        internal const string SlicerCaches14 = "{BBE1A952-AA13-448e-AADC-164F8A28A991}";
        internal const string SlicerCaches15 = "{46BE6895-7355-4a93-B00E-2C351335B9C9}";
        internal const string Slicer14 = "{A8765BA9-456A-4dab-B4F3-ACF838C121DE}";
        internal const string Slicer15 = "{3A4CF648-6AED-40f4-86FF-DC5316D8AED3}";
        internal const string DataField14 = "{E15A36E0-9728-4e99-A89B-3F7291B0FE68}";
        internal const string DataField15 = "{FABC7310-3BB5-11E1-824E-6D434824019B}";
        internal const string CondFmt14 = "{78C0D931-6437-407d-A8EE-F0AAD7539E65}";
        internal const string TimelineCachePivotCaches15 = "{A2CB5862-8E78-49c6-8D9D-AF26E26ADB89}";
        internal const string TimelineCacheRef15 = "{D0CA8CA8-9F24-4464-BF8E-62219DCF47F9}";
        internal const string TimelineRef15 = "{7E03D99C-DC04-49d9-9315-930204A7B6E9}";
        internal const string DataModel15 = "{FCE2AD5D-F65C-4FA6-A056-5C36A1767C68}";
        internal const string Connection14 = "{D79990A0-CA42-45e3-83F4-45C500A0EAA5}";
        internal const string Connection15 = "{DE250136-89BD-433C-8126-D09CA5730AF9}";
        internal const string Xcalcf = "{B58B0392-4F1F-4190-BB64-5DF3571DCE5F}";

        internal const string SlicerDxf14 = "{46F421CA-312F-682f-3DD2-61675219B42D}";
        internal const string SlicerStyle14 = "{EB79DEF2-80B8-43e5-95BD-54CBDDF9020C}";

        internal const string TimelineDxf15 = "{A0A4C193-F2C1-4fcb-8827-314CF55A85BB}";
        internal const string TimelineStyle15 = "{9260A510-F301-46a8-8635-F512D64BE5F5}";

        internal const string ModelTimeGrouping16 = "{9835A34E-60A6-4A7C-AAB8-D5F71C897F49}";


        /// <summary>
        /// Only XmlnsType.X14 yields a value; X15 falls into the default branch, which breaks out
        /// of the switch, so X15 and every other value return null and callers must allow for that.
        /// </summary>
        internal static string GetPivotCachesUri(XmlnsType type)
        {
            switch (type)
            {
                case XmlnsType.X14:
                    return PivotCaches14;
                case XmlnsType.X15:
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// A null data model gives false, and any minVersionLoad other than 5 gives true without
        /// looking further. At 5 the result is true only if there is at least one table, at least
        /// one relationship, or modelTimeGroupings is not null; for example 0 tables, 0
        /// relationships and null groupings give false, while 1 table gives true.
        /// </summary>
        internal static bool HasDataModel(Workbook workbook) 
        {
            Aspose.Cells.DataModels.DataModel dataModel = workbook._dataModel;
            if (dataModel == null)
                return false;
            if (dataModel.minVersionLoad != 5)
                return true;
            //minversion=5
            return dataModel.Tables.Count <= 0 && dataModel.Relationships.Count <= 0 && dataModel.modelTimeGroupings == null ? false : true;
        }

        /// <summary>
        /// Returns false only when all three settings hold together: defaultImageDpi 220,
        /// discardImageEditData false and accuracyVersion 0. Changing any one, such as a dpi of 96,
        /// makes the result true.
        /// </summary>
        internal static bool HasWorkbookPr14(Workbook workbook) 
        {
            WorkbookSettings wbSettings = workbook.Settings;
            if (wbSettings.defaultImageDpi == 220
                 && !wbSettings.discardImageEditData
                 && wbSettings.accuracyVersion == 0)
                return false;

            //defaultImageDpi
            return true;

        }
        /// <summary>
        /// Reads the m_settings field directly rather than the Settings property used by
        /// HasWorkbookPr14, and returns chartTrackingRefBase as is.
        /// </summary>
        internal static bool HasWorkbookPr15(Workbook workbook) 
        {
            return workbook.m_settings.chartTrackingRefBase;
        }


    }
}
