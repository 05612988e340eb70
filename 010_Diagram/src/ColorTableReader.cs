/*
 * Reads a binary color table from the step context's reader into a color collection: a 16-bit
 * count at offset 2, then one 32-bit Win32 color per entry, each added with its position as IX.
 */
using System.Drawing;
using Aspose.Diagram;

internal sealed class ColorTableReader : ExecutableStep
{
	private ColorEntryCollection colors;

	public ColorTableReader(ColorEntryCollection colors, RecordNode node) : base(colors.GetOwner(), node)
	{
		this.colors = colors;
	}

	protected override void Execute2()
	{
		byte[] data = base.GetContext().GetReader().ReadAllBytes();
		int length = data.Length;
		bool flag = length < 4;
		if (!flag)
		{
			int num = 2;
			int num2 = BinaryConverter.ReadInt16(data, num);
			num += 2;
			// The loop stops at the declared count or when fewer than four bytes remain, so a
			// short buffer gives a partial table. For example, 10 bytes start the colors at offset
			// 4 and leave room for only one color. Fewer than 4 bytes add nothing at all.
			for (int i = 0; i < num2 && num + 4 <= length; i++)
			{
				int num3 = BinaryConverter.ReadInt32(data, num);
				num += 4;
				ColorEntry colorEntry = new ColorEntry();
				colorEntry.IX = i;
				colorEntry.Color = ColorTranslator.FromWin32(num3);
				this.colors.Add(colorEntry);
			}
		}
	}
}
