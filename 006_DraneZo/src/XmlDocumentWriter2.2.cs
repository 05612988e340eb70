/*
 * Writes a document as XML through the inherited writer blaw. WriteDocumentStart opens a root
 * element and WriteDocumentEnd closes it, with shape, frame, text-run and paragraph elements in
 * between. WriteParagraphProperties must be paired with WriteEndBlock, and WriteFrame with
 * WriteEndFrame, because each opens an element without closing it. Shapes and frames draw ids from
 * one shared counter, and lastAdvance carries a height from one text run to the next. ApplyXslt
 * flushes the written XML, rereads blav from the start and transforms it into an archive entry.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Drawing;

internal sealed class XmlDocumentWriter2 : XmlWriterBase
{
	/// <summary>
	/// Height of the last run whose text was not the special lookup string. It is added to the
	/// width of the next special run.
	/// </summary>
	private float lastAdvance = 0f;
	/// <summary>
	/// Id counter shared by shapes and frames. It starts at 1.
	/// </summary>
	private uint nextId = 1u;

	public void WriteDocumentStart()
	{
		blaw.WriteStartDocument();
		blaw.WriteStartElement(StringTable5.Lookup(-844730233));
	}

	public void WriteDocumentEnd()
	{
		blaw.WriteEndElement();
		blaw.WriteEndDocument();
	}

	public void WriteShape(SortableElement element, ShapeWriter shapeWriter, ArchiveEntry2 entry)
	{
		blaw.WriteStartElement(StringTable5.Lookup(-844711672));
		{
			// The value before the increment is written: with nextId at 1, the shape gets id 1 and
			// nextId becomes 2.
			uint id = nextId;
			nextId = (id + 1u);
			uint value = id;
			blaw.WriteAttributeString(StringTable5.Lookup(-844728622), value.ToString());
		}
		blaw.WriteAttributeString(StringTable5.Lookup(-844726322), hol_format(element.Position().X));
		blaw.WriteAttributeString(StringTable5.Lookup(-844726311), hol_format(element.Position().Y));
		blaw.WriteAttributeString(StringTable5.Lookup(-844957284), hol_format(element.Size().Width));
		blaw.WriteAttributeString(StringTable5.Lookup(-844683427), hol_format(element.Size().Height));
		// The fill attribute is written only when the element has an owner.
		if (element.Owner() != null)
		{
			string fill = shapeWriter.bugl(element.Owner().bykr(), entry);
			blaw.WriteAttributeString(StringTable5.Lookup(-844724920), fill);
		}
		// bugo also returns, through dataEntry, the entry that bjoo then gives the element's Data
		// bytes.
		string data = shapeWriter.bugo(0, entry, out ArchiveEntry2 dataEntry);
		blaw.WriteAttributeString(StringTable5.Lookup(-844416490), data);
		dataEntry.bjoo(new MemoryStream(element.Data()));
		blaw.WriteEndElement();
	}

	private static string hol_format(float value)
	{
		return XmlValueFormatter.bznv(value);
	}

	public void WriteTextRun(TextStyle2 run, FontCache2 fonts)
	{
		// style and height are passed by ref, so ResolveFont may change both before they are
		// written out.
		FontCache2.FontStyleFlags style = (FontCache2.FontStyleFlags)run.Font().biii();
		float height = run.Height();
		string family = fonts.ResolveFont(run.Font(), ref style, run.Text(), ref height, run.Font().biio());
		// A run whose text equals this lookup string has its width grown by its own height plus
		// lastAdvance. For example, height 10 with lastAdvance 12 adds 22. Any other text only
		// records its height.
		if (run.Text() == StringTable5.Lookup(-844756260))
		{
			run.SetWidth(run.Width() + (height + lastAdvance));
		}
		else
		{
			lastAdvance = height;
		}
		blaw.WriteStartElement(StringTable5.Lookup(-844728657));
		blaw.WriteAttributeString(StringTable5.Lookup(-844400343), XmlValueFormatter.bznu(run.Font().biio()));
		// Widths under 0.1 in magnitude are left out.
		if (Math.Abs(run.Width()) >= 0.1)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844400321), XmlValueFormatter.bznu(run.Width()));
		}
		blaw.WriteAttributeString(StringTable5.Lookup(-844416450), family);
		if ((style & FontCache2.FontStyleFlags.Bold) != 0)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844752831), StringTable5.Lookup(-844736497));
		}
		if ((style & FontCache2.FontStyleFlags.Italic) != 0)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844723101), StringTable5.Lookup(-844736497));
		}
		// Strikeout and double strikeout write the same attribute name with different values.
		if ((style & FontCache2.FontStyleFlags.Strikeout) != 0)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844723178), StringTable5.Lookup(-844400187));
		}
		if ((style & FontCache2.FontStyleFlags.DoubleStrikeout) != 0)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844723178), StringTable5.Lookup(-844400171));
		}
		if ((style & FontCache2.FontStyleFlags.Underline) != 0)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844723039), StringTable5.Lookup(-844400155));
		}
		// Size is scaled by 1000, so 1.5 becomes 1500. It is left out when zero.
		if (!run.Size().Equals(0f))
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844750239), XmlValueFormatter.bznu(run.Size() * 1000f));
		}
		Color color = run.ForeColor();
		// Color.Equals also compares how a color was created, so a black built from ARGB values
		// rather than Color.Black is still written.
		if (!color.Equals(Color.Black))
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844400149), XmlValueFormatter.bznw(run.ForeColor()));
		}
		if (!run.BackColor().Equals(Color.White))
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-844723055), XmlValueFormatter.bznw(run.BackColor()));
		}
		// Underlined runs have their text reversed before writing. The reversed text is also
		// stored back into run.
		if (run.IsUnderlined())
		{
			char[] array = run.Text().ToCharArray();
			System.Array.Reverse(array);
			run.SetText(new string(array));
		}
		blaw.WriteElementString(StringTable5.Lookup(-844727583), run.Text());
		blaw.WriteEndElement();
	}

	public void WriteTextLine(AnchoredTextRun run, FontCache2 fonts)
	{
		// Only runs whose ffwa kinds are (1, PageNum) or (0, 0) get wrapped in an extra element
		// carrying ffwa().bykr(). All other runs are written bare.
		if (!((run.ffwa().byks() == (ElementKind3)1 && run.ffwa().bykt() == SlideJumpType.PageNum) || (run.ffwa().byks() == 0 && run.ffwa().bykt() == 0)))
		{
			WriteTextRun(run, fonts);
			return;
		}
		blaw.WriteStartElement(StringTable5.Lookup(-844724920));
		blaw.WriteAttributeString(StringTable5.Lookup(-844728534), run.ffwa().bykr());
		// Only the PageNum case adds this attribute, because bykt is zero in the (0, 0) case.
		if (run.ffwa().bykt() != 0)
		{
			blaw.WriteAttributeString(StringTable5.Lookup(-845004527), StringTable5.Lookup(-844400143));
		}
		WriteTextRun(run, fonts);
		blaw.WriteEndElement();
	}

	public void WriteParagraphProperties(PathShape2 shape)
	{
		// This element stays open for the paragraph's runs until WriteEndBlock closes it.
		blaw.WriteStartElement(StringTable5.Lookup(-844400237));
		string value = StringTable5.Lookup(-844715329);
		// The alignment value starts as the first lookup string. Center and Right replace it, and
		// any other alignment keeps it.
		switch (shape.GetBrush())
		{
		case Alignment.Center:
			value = StringTable5.Lookup(-845108043);
			break;
		case Alignment.Right:
			value = StringTable5.Lookup(-844728657);
			break;
		}
		blaw.WriteAttributeString(StringTable5.Lookup(-845002977), value);
		blaw.WriteAttributeString(StringTable5.Lookup(-844400230), XmlValueFormatter.bznv(shape.GetLeft()));
		blaw.WriteAttributeString(StringTable5.Lookup(-844400212), XmlValueFormatter.bznv(shape.GetTop()));
		blaw.WriteAttributeString(StringTable5.Lookup(-844400195), XmlValueFormatter.bznu(shape.GetPadding()));
		blaw.WriteAttributeString(StringTable5.Lookup(-844722508), XmlValueFormatter.bznu(shape.GetWidth()));
		blaw.WriteAttributeString(StringTable5.Lookup(-844729775), XmlValueFormatter.bznu(shape.GetHeight()));
	}

	public void WriteEndBlock()
	{
		blaw.WriteEndElement();
	}

	public void WriteFrame(FrameBlock frame)
	{
		blaw.WriteStartElement(StringTable5.Lookup(-844989654));
		{
			// Here the incremented value is written: with nextId at 1, the frame gets id 2 and
			// nextId becomes 2.
			uint id = nextId;
			uint value = (id + 1u);
			nextId = value;
			blaw.WriteAttributeString(StringTable5.Lookup(-844728622), value.ToString());
		}
		blaw.WriteAttributeString(StringTable5.Lookup(-844726322), XmlValueFormatter.bznv(frame.beiq().X));
		blaw.WriteAttributeString(StringTable5.Lookup(-844726311), XmlValueFormatter.bznv(frame.beiq().Y));
		blaw.WriteAttributeString(StringTable5.Lookup(-844957284), XmlValueFormatter.bznv(frame.beiq().Width));
		blaw.WriteAttributeString(StringTable5.Lookup(-844683427), XmlValueFormatter.bznv(frame.beiq().Height));
	}

	public void WriteEndFrame()
	{
		blaw.WriteEndElement();
	}

	public void ApplyXslt(System.Xml.Xsl.XslCompiledTransform transform, ArchiveEntry2 entry)
	{
		// Flushing first pushes everything buffered in blaw into blav before it is rewound and
		// read.
		blaw.Flush();
		// The entry gets a fresh, empty MemoryStream before the transform writes through
		// entry.bjon().
		entry.bjoo(new System.IO.MemoryStream());
		blav.Seek(0L, System.IO.SeekOrigin.Begin);
		transform.Transform(System.Xml.XmlReader.Create(blav), System.Xml.XmlWriter.Create(entry.bjon(), transform.OutputSettings));
	}

	public static string GetFormatTag()
	{
		return StringTable5.Lookup(-844416140);
	}

	public override string GetFormatTagName()
	{
		return GetFormatTag();
	}
}
