/*
 * Writes a report as XML through writer and can then run an XSLT over it. BeginDocument opens the
 * root element and EndDocument closes it. WritePage writes a complete page element, while
 * WriteRect and WriteTextBox leave their element open for nested runs until EndRect or EndGroup,
 * each of which closes the innermost open element. TransformTo flushes the writer and runs the
 * stylesheet over gehi, from its start, into a resource entry.
 */
using System.Xml;

internal sealed class XmlReportWriter: XslTransformBase {
	public XmlReportWriter() {
	}
	public void BeginDocument() {
		writer.WriteStartDocument();
		writer.WriteStartElement(StringDecoder2.GetString(1580716436));
	}
	public void EndDocument() {
		writer.WriteEndElement();
		writer.WriteEndDocument();
	}
	/// <summary>
	/// Writes the id, the position and size, an extra attribute only for forms with a parent, and
	/// the value from CreateTypedRecord, whose out entry then gets a buffer over the form's data.
	/// </summary>
	public void WritePage(PositionedElement2 form, ReportBuilder3 ctx, ResourceEntry5 output) {
		writer.WriteStartElement(StringDecoder2.GetString(1580669134));
		// Post-increment: the first page gets id 1, and WriteRect post-increments too, so ids run
		// without gaps or repeats.
		writer.WriteAttributeString(StringDecoder2.GetString(1580718051), nextId++.ToString());
		writer.WriteAttributeString(StringDecoder2.GetString(1580719855), NumberFormat2.dphd(form.GetLocation().X));
		writer.WriteAttributeString(StringDecoder2.GetString(1580719866), NumberFormat2.dphd(form.GetLocation().Y));
		writer.WriteAttributeString(StringDecoder2.GetString(1580377695), NumberFormat2.dphd(form.GetSize().Width));
		writer.WriteAttributeString(StringDecoder2.GetString(1580630770), NumberFormat2.dphd(form.GetSize().Height));
		if (form.GetParent() != null) {
			string s = ctx.ReadCaptionStrict(form.GetParent().bymb(), output);
			writer.WriteAttributeString(StringDecoder2.GetString(1580672101), s);
		}
	
		ResourceEntry5 fileOutput;
		writer.WriteAttributeString(StringDecoder2.GetString(1580909479), ctx.CreateTypedRecord((ReportBuilder3.RecordKind)0, output, out fileOutput));
		fileOutput.SetBuffer(new System.IO.MemoryStream(form.GetData()));
		writer.WriteEndElement();
	}
	public void WriteTextRun(TextStyle4 elem, FontCache3 ctx) {
		// key and offset start from the handler's style bits and the element's spacing and are
		// passed by ref, so FindFamily may change both before they are used below.
		FontCache3.FontStyleFlags key = (FontCache3.FontStyleFlags)elem.GetHandler().foab();
		float offset = elem.GetSpacing();
		string decoded = ctx.FindFamily(elem.GetHandler(), ref key, elem.GetCaption(), ref offset, elem.GetHandler().foah());
		// For a run whose caption equals a fixed string, opacity grows by its own offset plus the
		// offset kept from the last other run; any other run only records its offset. Example:
		// offset 2, lastOffset 3 and opacity 1 give 6.
		if (elem.GetCaption() == StringDecoder2.GetString(1580706615)) {
			elem.SetOpacity(elem.GetOpacity() + (offset + lastOffset));
		}
		else {
			lastOffset = offset;
		}
		
		writer.WriteStartElement(StringDecoder2.GetString(1580717644));
		writer.WriteAttributeString(StringDecoder2.GetString(1580860234), NumberFormat2.dphc(elem.GetHandler().foah()));
		// Opacity with a magnitude below 0.1, such as 0.05 or -0.05, is omitted.
		if (System.Math.Abs(elem.GetOpacity()) >= 0.1d) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580860252), NumberFormat2.dphc(elem.GetOpacity()));
		}
		writer.WriteAttributeString(StringDecoder2.GetString(1580909151), decoded);
		// Each set style flag adds one attribute; Strikeout and DoubleStrikeout share an attribute
		// name with different values.
		if ((key & FontCache3.FontStyleFlags.Bold) != 0) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580711592), StringDecoder2.GetString(1580726572));
		}
		if ((key & FontCache3.FontStyleFlags.Italic) != 0) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580674416), StringDecoder2.GetString(1580726572));
		}
		if ((key & FontCache3.FontStyleFlags.Strikeout) != 0) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580674343), StringDecoder2.GetString(1580860246));
		}
		if ((key & FontCache3.FontStyleFlags.DoubleStrikeout) != 0) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580674343), StringDecoder2.GetString(1580860262));
		}
		if ((key & FontCache3.FontStyleFlags.Underline) != 0) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580674482), StringDecoder2.GetString(1580860278));
		}
		// A nonzero weight is scaled by 1000, so 0.4 is written as 400.
		if (!elem.GetWeight().Equals(0f)) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580696434), NumberFormat2.dphc(elem.GetWeight() * 1000f));
		}
		// Colors are written only when they differ from a black foreground and a white background.
		System.Drawing.Color temp = elem.GetForeColor();
		if (!temp.Equals(System.Drawing.Color.Black)) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580860168), NumberFormat2.dphe(elem.GetForeColor()));
		}
		temp = elem.GetBackColor();
		if (!temp.Equals(System.Drawing.Color.White)) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580674466), NumberFormat2.dphe(elem.GetBackColor()));
		}
		// The reversed caption is stored back on the element, so it stays reversed after this
		// call; abc becomes cba.
		if (elem.GetIsRequired()) {
			char[] chars = elem.GetCaption().ToCharArray();
			System.Array.Reverse(chars);
			elem.SetCaption(new string(chars));
		}
		// Written last, as a child element, after all attributes of the run element.
		writer.WriteElementString(StringDecoder2.GetString(1580719090), elem.GetCaption());
	
		writer.WriteEndElement();
	}
	public void WriteBlock(IDeclaration word, FontCache3 ctx) {
		// A wrapper element carrying bymb is written when bymc is 1 and bymd is PageNum, or when
		// both are 0; any other pair becomes a plain text run.
		if (word.Inner().bymc() != (AlignmentKind3)1 || word.Inner().bymd() != PageJumpKind.PageNum) {
			if ((int)word.Inner().bymc() != 0 || (int)word.Inner().bymd() != 0) {
				WriteTextRun(word, ctx);
				return;
			}
		}
		
		writer.WriteStartElement(StringDecoder2.GetString(1580672101));
		writer.WriteAttributeString(StringDecoder2.GetString(1580717771), word.Inner().bymb());
		if ((int)word.Inner().bymd() != 0) {
			writer.WriteAttributeString(StringDecoder2.GetString(1580462073), StringDecoder2.GetString(1580860162));
		}
		WriteTextRun(word, ctx);
		writer.WriteEndElement();
	}
	public void WriteTextBox(Outline2 element) {
		writer.WriteStartElement(StringDecoder2.GetString(1580860192));
		// Starts with a default alignment string; only Center and Right replace it.
		string align = StringDecoder2.GetString(1580665441);
		switch(element.GetFill()) {
			case Alignment3.Center:
				align = StringDecoder2.GetString(1580272474);
				break;
			case Alignment3.Right:
				align = StringDecoder2.GetString(1580717644);
				break;
		}
		
		writer.WriteAttributeString(StringDecoder2.GetString(1580689161), align);
		writer.WriteAttributeString(StringDecoder2.GetString(1580860219), NumberFormat2.dphd(element.GetLeft()));
		writer.WriteAttributeString(StringDecoder2.GetString(1580860361), NumberFormat2.dphd(element.GetTop()));
		writer.WriteAttributeString(StringDecoder2.GetString(1580860382), NumberFormat2.dphc(element.GetThickness()));
		writer.WriteAttributeString(StringDecoder2.GetString(1580674625), NumberFormat2.dphc(element.GetRight()));
		writer.WriteAttributeString(StringDecoder2.GetString(1580716898), NumberFormat2.dphc(element.GetBottom()));
	}
	public void EndGroup() {
		writer.WriteEndElement();
	}
	public void WriteRect(TextRegion img) {
		writer.WriteStartElement(StringDecoder2.GetString(1580409321));
		writer.WriteAttributeString(StringDecoder2.GetString(1580718051), (nextId++).ToString());
		writer.WriteAttributeString(StringDecoder2.GetString(1580719855), NumberFormat2.dphd(img.GetBounds().X));
		writer.WriteAttributeString(StringDecoder2.GetString(1580719866), NumberFormat2.dphd(img.GetBounds().Y));
		writer.WriteAttributeString(StringDecoder2.GetString(1580377695), NumberFormat2.dphd(img.GetBounds().Width));
		writer.WriteAttributeString(StringDecoder2.GetString(1580630770), NumberFormat2.dphd(img.GetBounds().Height));
	}
	public void EndRect() {
		writer.WriteEndElement();
	}
	public void TransformTo(System.Xml.Xsl.XslCompiledTransform xsl, ResourceEntry5 output) {
		// Flush first so buffered output is written out before gehi is rewound and read as the
		// transform's input.
		writer.Flush();
		output.SetBuffer(new System.IO.MemoryStream());
		gehi.Seek(0, System.IO.SeekOrigin.Begin);
		xsl.Transform(new XmlTextReader(gehi), XmlWriter.Create(output.OpenStream(), xsl.OutputSettings));
	}
	public static string GetMimeType() {
		return StringDecoder2.GetString(1580909221);
	}
	public override string GetStylesheetName() {
		return GetMimeType();
	}
	private uint nextId = 1;
	/// <summary>
	/// Offset from FindFamily for the latest run whose caption differs from the fixed string; added
	/// to later matching runs.
	/// </summary>
	private float lastOffset;
}
