	   /// <summary>
	   /// Builds text descriptions of a glyph from its size, margins, scale signs, column and text,
	   /// appending decoded string pieces around numbers rounded with MathUtil2.RoundHalfAway.
	   /// BuildBoundsText writes an id and four scaled margins into a TextAccumulator.
	   /// BuildDescription writes the column, width, height and an optional mirroring transform,
	   /// then appends the column-and-text fragment from BuildSuffix.
	   /// </summary>
	   internal sealed class GeometryText : DynamicMemberBase
 {
	   public GeometryText()
	   {
			Initialize(this);
	   }

	 protected static void Initialize(GeometryText target)
	 {
	 }

	   /// <summary>
	   /// Margins are written in the order right, top, bottom, left. Horizontal margins are scaled
	   /// by 28 times the glyph height and vertical ones by 11 times its width. For example,
	   /// MarginRight 0.5 with Height() 2 rounds 28.0 to 28.
	   /// </summary>
	   public static TextAccumulator BuildBoundsText(int id, Glyph2 glyph)
	   {
		   TextAccumulator text = new TextAccumulator();
		   text.Builder.Append(StringDecoder2.GetString(1579406553));
		   text.Builder.Append(TextEscaper.DescribeValue(id));
		   text.Builder.Append(StringDecoder2.GetString(1579406587));
		   text.Builder.Append(StringDecoder2.GetString(1579406491));
		   glyph.Brush.Target.GetLayout().Box.Height();
		   int right = MathUtil2.RoundHalfAway(glyph.MarginRight * 28d * glyph.Height());
		   text.Builder.Append(TextEscaper.DescribeValue(right));
		   text.Builder.Append(StringDecoder2.GetString(1579549011));
		   int top = MathUtil2.RoundHalfAway(glyph.MarginTop * 11d * glyph.Width());
		   text.Builder.Append(TextEscaper.DescribeValue(top));
		   text.Builder.Append(StringDecoder2.GetString(1579549011));
		   int bottom = MathUtil2.RoundHalfAway(glyph.MarginBottom * 11d * glyph.Width());
		   text.Builder.Append(TextEscaper.DescribeValue(bottom));
		   text.Builder.Append(StringDecoder2.GetString(1579549011));
		   int left = MathUtil2.RoundHalfAway(glyph.MarginLeft * 28d * glyph.Height());
		   text.Builder.Append(TextEscaper.DescribeValue(left));
		   text.Builder.Append(StringDecoder2.GetString(1580710045));
		   text.Builder.Append(StringDecoder2.GetString(1579407176));
		   return text;
	   }

	   /// <summary>
	   /// The transform stays empty unless at least one scale is negative. In that case each axis
	   /// adds a piece, and an offset string collects either the rounded size for a flipped axis or
	   /// a fixed piece for an unflipped one; the two strings are then joined.
	   /// </summary>
	   public static string BuildDescription(Glyph2 glyph, int index)
	   {
		   string transform = string.Empty;
		   if (glyph.ScaleX < 0d || glyph.ScaleY < 0d)
		   {
					transform = StringDecoder2.GetString(1579407184);
					string offset = StringDecoder2.GetString(1580836895);
			  // For example, ScaleX -1 with Width() 40 adds the text 40 and a separator to the
			  // offset. An unflipped ScaleY then adds the fixed y piece.
			  if (glyph.ScaleX < 0d)
			  {
					transform = StringOps.Concat(transform, StringDecoder2.GetString(1579407222));
				offset = StringOps.Concat(offset, StringOps.Concat(StringOps.ToText(MathUtil2.RoundHalfAway(glyph.Width())), StringDecoder2.GetString(1579549011)));
			  }
			  else
			  {
					transform = StringOps.Concat(transform, StringDecoder2.GetString(1579407112));
				offset = StringOps.Concat(offset, StringDecoder2.GetString(1579407107));
			  }
			  if (glyph.ScaleY < 0d)
			  {
					transform = StringOps.Concat(transform, StringDecoder2.GetString(1579407124));
				offset = StringOps.Concat(offset, StringOps.Concat(StringOps.ToText(MathUtil2.RoundHalfAway(glyph.Height())), StringDecoder2.GetString(1580710045)));
			  }
			  else
			  {
					transform = StringOps.Concat(transform, StringDecoder2.GetString(1579407150));
				offset = StringOps.Concat(offset, StringDecoder2.GetString(1579407137));
			  }
					transform = StringOps.Concat(transform, StringOps.Concat(offset, StringDecoder2.GetString(1580700880)));
		   }
		   // Pieces follow a fixed order: column, rounded width, rounded height, the transform
		   // (possibly empty), then the suffix and a closing piece.
		   string result = StringOps.Concat(StringDecoder2.GetString(1579407162), StringOps.ToText(glyph.Column));
		   result = StringOps.Concat(result, StringDecoder2.GetString(1579407319));
		   result = StringOps.Concat(result, StringOps.ToText(MathUtil2.RoundHalfAway(glyph.Width())));
		   result = StringOps.Concat(result, StringDecoder2.GetString(1579407346));
		   result = StringOps.Concat(result, StringOps.ToText(MathUtil2.RoundHalfAway(glyph.Height())));
		   result = StringOps.Concat(result, StringDecoder2.GetString(1579407259));
		   result = StringOps.Concat(result, transform);
		   result = StringOps.Concat(result, StringDecoder2.GetString(1579407277));
		   result = StringOps.Concat(result, StringDecoder2.GetString(1580706472));
		   result = StringOps.Concat(result, BuildSuffix(glyph));
			return StringOps.Concat(result, StringDecoder2.GetString(1579406921));
	   }

	   /// <summary>
	   /// Wraps the column and glyph.Text, joined by a decoded separator, between two decoded
	   /// pieces. The text is inserted directly without going through TextEscaper.
	   /// </summary>
	   public static string BuildSuffix(Glyph2 glyph)
	   {
		   string text = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579406933), StringOps.ToText(glyph.Column)), StringDecoder2.GetString(1580704052)), glyph.Text);
			return StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579406944), text), StringDecoder2.GetString(1579406848));
	   }
 }
