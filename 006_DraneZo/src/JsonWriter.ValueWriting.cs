/*
 * Writes JSON tokens to birx while tracking nesting. The bisc() value is the depth, bisb holds a
 * pending property name, bisa counts the values written in the current container, and birz tells
 * arrays from objects. WriteValue adds a separating comma and any pending name, writes the value,
 * and then bumps the count. WriteEnd closes the current container after checking that one is open
 * and that no name is left waiting.
 */
using System;
using System.Globalization;
using System.IO;

internal sealed partial class JsonWriter : urb
{
	private void WriteEnd()
	{
		// At depth zero there is no container to close.
		if (bisc() == 0)
		{
			throw new InvalidOperationException(StringTable.fqxy(-1519268763));
		}
		// A property name that has no value yet makes closing invalid.
		if (bisb != null)
		{
			throw new InvalidOperationException(StringTable.fqxy(-1519268783) + bisb);
		}
		// Only a non-empty container calls bisf and passes depth minus one to bisg before the
		// closing token. For example, at depth 2 with three items it passes 1.
		if (bisa.bisq() > 0)
		{
			bisf();
			bisg(bisc() - 1);
		}
		birx.Write(birz.bist() == fmd.Array ? StringTable.fqxy(-1520385378) : StringTable.fqxy(-1520383036));
		bisa.bist();
	}

	private void WriteValue(string value, fme kind)
	{
		// At top level only the Literal kind is rejected, so strings and other kinds can be
		// written with no open container.
		if (bisc() == 0 && kind == fme.Literal)
		{
			throw new InvalidOperationException(StringTable.fqxy(-1519268730));
		}
		TextWriter textWriter = birx;
		if (bisc() > 0)
		{
			// Inside an object every value must follow a property name.
			if (birz.bisq() == fmd.Object && bisb == null)
			{
				throw new InvalidOperationException(StringTable.fqxy(-1519268641));
			}
			if (bisa.bisq() > 0)
			{
				// A count above zero means a value is already in this container. So the first item
				// gets no comma and the second and later items each get one.
				textWriter.Write(',');
			}
			bisf();
		}
		string propertyName = bisb;
		// The pending name is cleared first, so the next value in an object needs a new name.
		bisb = null;
		if (propertyName != null)
		{
			bisg(null);
			WriteEscapedString(propertyName, textWriter);
			textWriter.Write(bise() ? StringTable.fqxy(-1520117826) : StringTable.fqxy(-1520378450));
		}
		if (bisc() > 0 && birz.bisq() == fmd.Array)
		{
			bisg(null);
		}
		if (kind == fme.String)
		{
			WriteEscapedString(value, textWriter);
		}
		else
		{
			textWriter.Write(value);
		}
		if (bisc() > 0)
		{
			// The ref local updates the bisa field itself rather than a copy, which is what makes
			// the next value emit its comma.
			ref fmb<int> counts = ref bisa;
			counts.bisr(counts.bisq() + 1);
		}
	}

	private static void WriteEscapedString(string value, TextWriter writer)
	{
		// A null value is written as an empty quoted string; with length 0 the loop never indexes
		// it.
		int length = (value ?? string.Empty).Length;
		writer.Write('"');
		for (int i = 0; i < length; i++)
		{
			char c = value[i];
			switch (c)
			{
			case '"':
			case '\\':
				writer.Write('\\');
				writer.Write(c);
				break;
			case '\b':
				writer.Write(StringTable.fqxy(-1520232318));
				break;
			case '\t':
				writer.Write(StringTable.fqxy(-1520385561));
				break;
			case '\n':
				writer.Write(StringTable.fqxy(-1520385540));
				break;
			case '\f':
				writer.Write(StringTable.fqxy(-1520117762));
				break;
			case '\r':
				writer.Write(StringTable.fqxy(-1520385554));
				break;
			default:
				// Other control characters below space are written as an escape prefix followed by
				// their code, formatted with a fixed format string.
				if (c < ' ')
				{
					writer.Write(StringTable.fqxy(-1520117791));
					writer.Write(((int)c).ToString(StringTable.fqxy(-1520117784), CultureInfo.InvariantCulture));
				}
				else
				{
					writer.Write(c);
				}
				break;
			}
		}
		writer.Write('"');
	}
}
