/*
 * Supplies the EMF image data drawn for a checked or an unchecked checkbox. Both images are read
 * once from an embedded zip resource in the static constructor. Every call returns one of the same
 * two arrays, so a change made to a returned array shows up in all later calls.
 */
using System;
using Aspose.Cells.Zip;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.PdfFD
{
    internal class CellCheckboxSimulationUtil
    {
        private static readonly byte[] falseCheckboxData;
        private static readonly byte[] trueCheckboxData;

        static CellCheckboxSimulationUtil()
        {
            using (ZipFile archive = ZipFile.Read(PalSystem.FetchResourceStream("Aspose.Cells.Converter.PdfFD.Checkbox.zip")))
            {

                falseCheckboxData = ZipHelper.ReadEntryToArray(archive, "False.emf", false);
                trueCheckboxData = ZipHelper.ReadEntryToArray(archive, "True.emf", false);
            }
        }

        internal static byte[] GetCheckboxData(bool checkboxChecked)
        {
            return checkboxChecked ? trueCheckboxData : falseCheckboxData;
        }
    }
}
