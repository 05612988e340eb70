/*
 * Checks that an embedded license resource can be loaded, and converts between spreadsheet date
 * serial numbers and DateTime in either the 1900 or the 1904 date system.
 */
using System;
namespace Aspose.Cells
{
    class TransformHelper
    {
        internal static void CheckB()
        {
            System.IO.Stream stream = Aspose.Cells.Internal.Porting.PalResourceUtil.GetResourceStream("Aspose.Cells.Aspose.License.BlackList.xml");
            // A missing resource raises InvalidOperationException; otherwise the stream is parsed
            // as XML.
            if (stream == null)
                throw new System.InvalidOperationException("Cannot find black listed licenses resource. Please report this error to Aspose.");
            Aspose.Cells.Xml.XmlDocument xmlDocument = new Aspose.Cells.Xml.XmlDocument();
            xmlDocument.Load(stream);
        }
        #region Date Convert
        public static DateTime GetDateTimeFromDouble(double doubleValue, bool date1904)
        {
            //check overflow
            if (doubleValue > 2958466)
            {
                // Serials above 2958466 return DateTime.MaxValue and never reach FromOADate.
                return DateTime.MaxValue;
            }
            if (date1904) doubleValue += 1462;

            // Serials below 60 are moved up one day, so 1 becomes OLE date 2, and 59 and 60 both
            // map to OLE date 60.
            if (doubleValue < 60) doubleValue++;
            return DateTime.FromOADate(doubleValue);
        }

        public static double GetDoubleFromDateTime(System.DateTime dateTime, bool date1904)
        {
            TimeSpan ts;
            #region 1904
            if (date1904)
            {
                ts = dateTime - Constants.Date19040101;
                double i = ts.TotalDays;
                if (i < 0) return -1;
                return i;
            }
            #endregion
            #region 1900
            ts = DateTime.MaxValue - dateTime;
            if (ts.TotalDays < 0) return -1;
            ts = dateTime - Constants.Date19000301;
            // Dates before Constants.Date19000301 are counted from Constants.Date18991231 rather
            // than Constants.Date18991230, one day later; any result below zero is returned as -1.
            if (ts.TotalDays >= 0) ts = dateTime - Constants.Date18991230;
            else ts = dateTime - Constants.Date18991231;
            double j = ts.TotalDays;
            return j < 0 ? -1 : j;
            #endregion
        }

        #endregion
    }
}
