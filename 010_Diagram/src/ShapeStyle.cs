/*
 * Mutable drawing style holding stroke, fill, dash, cap, join and font settings behind paired
 * getter and setter methods, with defaults set in the constructor. ApplyStyleString parses a
 * semicolon-separated list of key:value declarations into a dictionary, then pushes each
 * recognised key through the setters, using ColorParser and StyleParser to convert the values.
 * Some getter/setter pairs for one field carry different names: CapStyle/LineCap,
 * Brush/StrokeKind, FontName/FontFamily, Pattern/FontKind and IsVisible/IsEnabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class ShapeStyle : IDrawingStyle
{
	private System.Drawing.Color strokeColor;
	private System.Drawing.Color fillColor;
	private float strokeWidth;
	private float[] dashPattern;
	private float dashOffset;
	private System.Drawing.Drawing2D.LineCap lineCap;
	private System.Drawing.Drawing2D.LineJoin lineJoin;
	private float dashScale;
	private StrokeKind strokeKind;
	private string fontFamily;
	private float fontSize;
	private System.Drawing.FontStyle fontStyle;
	private FontKind fontKind;
	private bool enabled;
	/// <summary>
	/// Defaults are transparent stroke and fill, width 1, no dash pattern, flat caps, miter joins,
	/// dash scale 10, font size 12, regular style and enabled.
	/// </summary>
	public ShapeStyle()
	{
		strokeColor = System.Drawing.Color.Transparent;
		fillColor = System.Drawing.Color.Transparent;
		strokeWidth = 1.0f;
		dashPattern = null;
		dashOffset = 0.0f;
		lineCap = System.Drawing.Drawing2D.LineCap.Flat;
		lineJoin = System.Drawing.Drawing2D.LineJoin.Miter;
		dashScale = 10.0f;
		strokeKind = global::StrokeKind.Butt;
		fontFamily = StringTable.GetString2(-231461047);
		fontSize = 12.0f;
		fontStyle = System.Drawing.FontStyle.Regular;
		fontKind = global::FontKind.Normal;
		enabled = true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Color StrokeColor()
	{
		return strokeColor;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void StrokeColor(System.Drawing.Color e)
	{
		strokeColor = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Color FillColor()
	{
		return fillColor;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void FillColor(System.Drawing.Color e)
	{
		fillColor = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float StrokeWidth()
	{
		return strokeWidth;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void StrokeWidth(float e)
	{
		strokeWidth = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] DashPattern()
	{
		return dashPattern;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void DashPattern(float[] e)
	{
		dashPattern = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float DashOffset()
	{
		return dashOffset;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void DashOffset(float e)
	{
		dashOffset = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Drawing2D.LineCap CapStyle()
	{
		return lineCap;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void LineCap(System.Drawing.Drawing2D.LineCap e)
	{
		lineCap = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Drawing2D.LineJoin LineJoin()
	{
		return lineJoin;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void LineJoin(System.Drawing.Drawing2D.LineJoin e)
	{
		lineJoin = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float DashScale()
	{
		return dashScale;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void DashScale(float e)
	{
		dashScale = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public StrokeKind Brush()
	{
		return strokeKind;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void StrokeKind(StrokeKind e)
	{
		strokeKind = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string FontName()
	{
		return fontFamily;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void FontFamily(string e)
	{
		fontFamily = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float FontSize()
	{
		return fontSize;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void FontSize(float e)
	{
		fontSize = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.FontStyle FontStyle()
	{
		return fontStyle;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void FontStyle(System.Drawing.FontStyle e)
	{
		fontStyle = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FontKind Pattern()
	{
		return fontKind;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void FontKind(FontKind e)
	{
		fontKind = e;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsVisible()
	{
		return enabled;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void IsEnabled(bool e)
	{
		enabled = e;
	}

	/// <summary>
	/// Settings whose keys are absent keep their current values, so successive calls layer on top
	/// of earlier ones.
	/// </summary>
	public void ApplyStyleString(string e)
	{
		// Null, empty or whitespace-only input changes nothing.
		if (e == null || e.Trim() == string.Empty)
		{
			return;
		}
		string @is = e;
		System.Collections.Generic.Dictionary<string, string> f;
		string i;
		string[] @as;
		char[] by = new char[1];
		by[0] = ';';
		char[] co;
		string[] @do = @is.Split(by);
		f = new System.Collections.Generic.Dictionary<string, string>();
		foreach (string id in @do)
		{
			string ns = id;
			co = new char[1];
			co[0] = ':';
			// Limit 2 splits only at the first colon, so values may contain colons: "a: x:y" gives
			// key "a" and value "x:y". Segments without a colon, including the empty one after a
			// trailing semicolon, are dropped.
			@as = ns.Split(co, 2);
			if (@as.Length == 2)
			{
				// Keys are trimmed and lowercased with the invariant culture, so matching is
				// case-insensitive on the key. A repeated key keeps its last value.
				string @if = @as[0].Trim().ToLower(CultureInfo.InvariantCulture);
				string @in = @as[1].Trim();
				f[@if] = @in;
			}
		}
		// Keys that none of the checks below name are ignored.
		if (f.TryGetValue(StringTable.GetString2(-231458842), out i))
		{
			StrokeColor(ColorParser.ParseColor(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231460111), out i))
		{
			FillColor(ColorParser.ParseColor(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231460154), out i))
		{
			StrokeWidth(StyleParser.ParseLength(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231460220), out i))
		{
			DashPattern(StyleParser.ParseNumbers(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231460143), out i))
		{
			LineCap(StyleParser.ParseLineCap(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231460162), out i))
		{
			LineJoin(StyleParser.ParseLineJoin(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231471238), out i))
		{
			// Two string-table substrings are stripped from the family name before it is stored.
			FontFamily(i.Replace(StringTable.GetString2(-231433990), string.Empty).Replace(StringTable.GetString2(-231416130), string.Empty));
		}
		if (f.TryGetValue(StringTable.GetString2(-231471254), out i))
		{
			FontSize(StyleParser.ParseLength(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231280875), out i))
		{
			FontKind(StyleParser.ParseStyleKind(i));
		}
		// Weight replaces the whole font style, and the style key is then ORed in, so with both
		// present the result combines them. Reversing these two steps would let the weight discard
		// the style flags.
		if (f.TryGetValue(StringTable.GetString2(-231469163), out i))
		{
			FontStyle(StyleParser.ParseFontWeight(i));
		}
		if (f.TryGetValue(StringTable.GetString2(-231468808), out i))
		{
			FontStyle(FontStyle() | StyleParser.ParseFontStyle(i));
		}
	}
}
