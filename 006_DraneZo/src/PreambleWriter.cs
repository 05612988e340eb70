/*
 * Before the base writes the buffer into the builder, one string-table line is inserted at the top
 * and another appended at the end.
 */
using System.Text;

internal sealed class PreambleWriter : LineBuffer
{
	internal bool IsEnabled()
	{
		return true;
	}

	internal override void __ne615c8d6406eccdde53b4a9c(StringBuilder builder)
	{
		InsertLine(0, StringTable5.Lookup(-844752176), false);
		AppendLine2(StringTable5.Lookup(-844752131), false);
		base.__ne615c8d6406eccdde53b4a9c(builder);
	}
}
