/*
 * Writes a calculation feature name with identifier 5097, starting at offset 4 after 4 zero bytes.
 */
namespace Aspose.Cells.OpenXLSB.Record
{
	internal class BrtCalcFeatureRecord : XlsbRecord
	{
		internal BrtCalcFeatureRecord(string str)
		{
			identifier = 5097;
			int num = 8 + str.Length * 2;
			data = new byte[num];
			int pos = 4;
			XlsbHelper.WriteXLWideString(data, pos, str);
		}
	}
}
