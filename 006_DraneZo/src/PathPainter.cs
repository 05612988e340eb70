/// <summary>
/// Writes an object whose glyphs are individual drawn paths. WriteEntries writes its bounds, a
/// fixed six-number list, a reference to a companion section and a nested section. OnWritten then
/// fills that companion section with one reference per glyph name. DrawGlyph emits each glyph's
/// content under the same composed key those references use.
/// </summary>
internal sealed class PathPainter : DocumentObject
{
    #region Members
    
    protected internal override string GetTypeName()
    {
		return StringDecoder2.GetString(1580665675);
    }
    
    protected internal override void WriteEntries(
    	SectionWriter5 writer)
    {
		var bounds = GetBounds();
		// The bounds list is ordered left, bottom, right, top, with bottom taken as Y + Height: X
		// 10, Y 20, Width 30 and Height 40 give 10, 60, 40, 20.
		var left = bounds.X;
		
		var top = bounds.Y;
		
		var right = bounds.X + bounds.Width;
		var bottom = bounds.Y + bounds.Height;
		
		writer.WriteList(
			StringDecoder2.GetString(1580571861),
			new double[] { left, bottom, right, top });
		
		writer.WriteList(
			StringDecoder2.GetString(1580572494),
			new double[]
			{
			0.0010000000474974513d,
			0d,
			0d,
			-0.0010000000474974513d,
			0d,
			0d
			});
		
		// The reference key is GetName2() plus the same suffix that OnWritten uses to open its
		// section, which links the two.
		writer.Write(
			StringDecoder2.GetString(1580228809),
			Context.GetReference(
				GetName2() + StringDecoder2
					.GetString(1580228809)));
		
		var section = writer
			.BeginSection(StringDecoder2.GetString(1580206073));
		
		section.WriteList(
			StringDecoder2.GetString(1580206002),
			new object[]
			{
			Context
				.CreateName(
				StringDecoder2.GetString(1580271632))
			});
		
		writer.Close3(section);
    }
    
    protected internal override void OnWritten()
    {
		var section = Context
			.BeginSection(GetName2() + StringDecoder2
				.GetString(1580228809));
		
		// Covers codes 0 to 255; codes with no glyph name from the formatter get no entry.
		for (var code = 0; code < 256; code++)
		{
			var glyphName = GetFormatter()
				.GetGlyphName(code);
			
			if (glyphName != null)
			{
				section
					.Write(
					glyphName,
					Context
						.GetReference(
						ComposeKey(glyphName)));
			}
		}
		
		// One more fixed name is always added after the loop, keyed through the same ComposeKey
		// mapping as the glyphs.
		section
			.Write(
			StringDecoder2.GetString(1580668227),
			Context
				.GetReference(
				ComposeKey(StringDecoder2.GetString(1580668227))));
		
		Context.Close(section);
    }
    
    protected internal override void DrawGlyph(
    	string glyphName, 
    	System.Drawing.Drawing2D.GraphicsPath path, 
    	CodeRange range)
    {
		var writer = Context
			.CreateContentWriter(
			ComposeKey(glyphName),
			new string[] { StringDecoder2.GetString(1580205282), StringDecoder2.GetString(1580205302) });
		var bounds = path.GetBounds();
		
		// Metrics take the path width first and 0 second, then the box as X, Y, X + Width and Y +
		// Height.
		writer
			.SetGlyphMetrics(
			bounds.Width, 
			0d, 
			bounds.X, 
			bounds.Y, 
			bounds.X + bounds.Width, 
			bounds.Y + bounds.Height);
		
		// When ValidatePath returns true the path is ended without painting; otherwise it is
		// filled with the even-odd rule.
		var skipFill = writer.ValidatePath(
			path);
		
		if (skipFill)
		{
			writer.EndPath();
		}
		else
		{
			writer.FillPathEvenOdd();
		}
		
		Context.Close(writer);
    }
    #endregion
}
