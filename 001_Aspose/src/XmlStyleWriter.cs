/*
 * Writes color and text-run output through a ContentWriter, with names fetched from
 * StringTable.xjd. WriteFontColor and WriteFillColor each wrap WriteColorAttributes between one
 * mux call and a parameterless muy. WriteRichTextRuns nests three mux calls per run inside an
 * outer one and balances each with a parameterless muy.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class XmlStyleWriter
{
	internal static void WriteFontColor(ContentWriter c, Color e, ColorNameResolver g)
	{
		c.mux(StringTable.xjd(-301252416));
		XmlStyleWriter.WriteColorAttributes(c, e, g);
		c.muy();
	}

	internal static void WriteFillColor(ContentWriter c, Color e, ColorNameResolver g)
	{
		c.mux(StringTable.xjd(-301250164));
		XmlStyleWriter.WriteColorAttributes(c, e, g);
		c.muy();
	}

	internal static void WriteColorAttributes(ContentWriter c, Color e, ColorNameResolver g)
	{
		c.muy(StringTable.xjd(-301366828), g.FormatColor(e));
		// Alpha is written only for colors that are not fully opaque, and it is written as the raw
		// byte; A = 255 omits it.
		if (e.A < 255)
		{
			c.muy(StringTable.xjd(-301252566), NumberFormatter.aped(e.A));
		}
	}

	internal static void WriteRichTextRuns(ContentWriter c, List<TextRun3> e, RectangleF g, ColorNameResolver i)
	{
		// An empty list writes nothing, not even the outer mux and muy pair.
		if (e.Count > 0)
		{
			c.mux(StringTable.xjd(-301252570));
			foreach (TextRun3 textRun in e)
			{
				c.mux(StringTable.xjd(-301252586));
				c.mux(StringTable.xjd(-301251668));
				c.muy(StringTable.xjd(-301250074), i.FormatColor(textRun.bzoh()));
				c.mux(StringTable.xjd(-301252601));
				c.muy(StringTable.xjd(-301252371), StringTable.xjd(-301353507));
				c.muy(StringTable.xjd(-301362933), StringTable.xjd(-301353503));
				c.muy(StringTable.xjd(-301250276), i.FormatRectangle(g));
				// A new PathDataBuilder is created for each run, while every run uses the same
				// rectangle g.
				PathDataBuilder pathBuilder = new PathDataBuilder(null, i, true);
				string text = pathBuilder.BuildPath(textRun.bzog(), false);
				c.muw(StringTable.xjd(-301252390), text);
				c.muy();
				c.muy();
				c.muy();
			}
			c.muy();
		}
	}
}
