/*
 * Builds a tag-174 record from a scenario collection: an 8-byte header holding the scenario count,
 * current index, shown index and result-area count, followed by 8 bytes for each result area with
 * its start row, end row, start column and end column.
 */
using Aspose.Cells;

internal sealed class ScenarioRecord3 : TaggedBlock
{
	internal ScenarioRecord3(ScenarioCollection scenarios)
	{
		this.SetTag(174);
		this.SetSize(8);
		int num = 0;
		if (scenarios.ResultAreas != null && scenarios.ResultAreas.Count > 0)
		{
			num = scenarios.ResultAreas.Count;
			// The size grows by 8 per area, so 3 result areas give 8 + 24 = 32 bytes.
			this.SetSize((short)(this.GetSize() + 8 * num));
		}
		this.Data = new byte[(int)this.GetSize()];
		// Only the first two bytes that BitConverter produces for each int are copied, which on a
		// little-endian host are its low 16 bits.
		global::System.Array.Copy(global::System.BitConverter.GetBytes(scenarios.Count), 0, this.Data, 0, 2);
		global::System.Array.Copy(global::System.BitConverter.GetBytes(scenarios.CurrentIndex), 0, this.Data, 2, 2);
		global::System.Array.Copy(global::System.BitConverter.GetBytes(scenarios.ShownIndex), 0, this.Data, 4, 2);
		global::System.Array.Copy(global::System.BitConverter.GetBytes(num), 0, this.Data, 6, 2);
		// Write offset for the area entries; it starts just past the header and advances by 8 for
		// each area.
		int num2 = 8;
		if (num != 0)
		{
			for (int i = 0; i < num; i++)
			{
				CellArea cellArea = (CellArea)scenarios.ResultAreas[i];
				global::System.Array.Copy(global::System.BitConverter.GetBytes(cellArea.StartRow), 0, this.Data, num2, 2);
				global::System.Array.Copy(global::System.BitConverter.GetBytes(cellArea.EndRow), 0, this.Data, num2 + 2, 2);
				global::System.Array.Copy(global::System.BitConverter.GetBytes(cellArea.StartColumn), 0, this.Data, num2 + 4, 2);
				global::System.Array.Copy(global::System.BitConverter.GetBytes(cellArea.EndColumn), 0, this.Data, num2 + 6, 2);
				num2 += 8;
			}
		}
	}
}
