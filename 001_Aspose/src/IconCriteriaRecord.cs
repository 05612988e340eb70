/*
 * Builds a 12-byte record body whose first four bytes stay zero, followed by the icon's set code
 * and index as 4-byte BitConverter values.
 */
using System;
using Aspose.Cells;

internal sealed class IconCriteriaRecord : RecordBase
{
	internal IconCriteriaRecord(ConditionalFormattingIcon icon)
	{
		this.syh = 1112;
		this.syg = new byte[12];
		int num = 4;
		Array.Copy(BitConverter.GetBytes(FormatCodeConverter.IconSetToCode(icon.Type)), 0, this.syg, num, 4);
		Array.Copy(BitConverter.GetBytes(icon.Index), 0, this.syg, num + 4, 4);
	}
}
