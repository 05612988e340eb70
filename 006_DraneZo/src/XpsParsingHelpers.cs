/*
 * Parses and formats the string values found in XPS markup: numbers, number lists, points, sizes,
 * rectangles, matrices, booleans and enums read from XmlElement attributes, plus path data whose
 * command letters ParseFillRule scans into MoveSegment figures. The attribute getters share one
 * rule: a required attribute that is missing or empty raises ArgumentException naming the
 * attribute and element, while an optional one falls back to a default. Path parsing buffers
 * number tokens until the next command letter, then hands each finished command to
 * AppendPathSegment, which passes the current point and last control point back through ref
 * parameters so relative and smooth commands build on the previous command. Smaller helpers copy
 * and sample-hash seekable streams and add an XML declaration to a document.
 */
using Aspose.Page.XPS.XpsModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class XpsParsingHelpers
{
	public static string GetDefaultText()
	{
		return StringTable5.Lookup(-844204325);
	}

	/// <summary>
	/// A name that already begins with '/' is returned unchanged; any other name gets the table
	/// prefix prepended. An empty name fails at the first-character index.
	/// </summary>
	internal static string ResolvePartName(string name)
	{
		return (name[0] == '/') ? name : (StringTable5.Lookup(-844751364) + name);
	}

	internal static void EnsureFileExists(string path)
	{
		if (!File.Exists(path))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844204195), path));
		}
	}

	internal static void ReportInvalidValue(string message)
	{
	}

	/// <summary>
	/// Hashes a sample rather than the whole stream: streams over 50000 bytes sample 10% of their
	/// length, smaller ones 50%, split into ten equal chunks read at evenly spaced offsets. For
	/// example, a length of 100000 gives a 10000-byte sample of ten 1000-byte chunks read at 0,
	/// 10000, …, 90000. Streams that differ only outside the sampled chunks give the same string.
	/// The stream must support Length and Position, and it is left positioned after the last chunk.
	/// </summary>
	internal static string ComputeStreamHash(Stream stream)
	{
		long length = stream.Length;
		float ratio = ((length > 50000) ? 0.1f : 0.5f);
		int chunkCount = 10;
		int sampleSize = (int)((float)length * ratio);
		int chunkSize = sampleSize / chunkCount;
		byte[] sample = new byte[sampleSize];
		for (int i = 0; i < chunkCount; i++)
		{
			stream.Position = i * (length / chunkCount);
			stream.Read(sample, i * chunkSize, chunkSize);
		}
		using ByteHasher hasher = new ByteHasher();
		// BitConverter.ToString renders the digest as dash-separated hex pairs such as "0A-1B-…".
		return BitConverter.ToString(hasher.ComputeHash(sample));
	}

	/// <summary>
	/// Copies the whole source from its start, whatever its current position, in 4096-byte blocks,
	/// then restores the source position. The target is written at its own position, which
	/// advances. The source must be seekable.
	/// </summary>
	internal static void CopyStream(Stream source, Stream target)
	{
		long position = source.Position;
		source.Seek(0L, SeekOrigin.Begin);
		byte[] buffer = new byte[4096];
		int read;
		while (true)
		{
			read = source.Read(buffer, 0, buffer.Length);
			if (read <= 0)
			{
				break;
			}
			target.Write(buffer, 0, read);
		}
		source.Seek(position, SeekOrigin.Begin);
	}

	/// <summary>
	/// Applies five replacements in sequence, so each later replacement sees the output of the
	/// earlier ones; reordering them can change the result.
	/// </summary>
	internal static string NormalizePathData(string data)
	{
		return data.Replace(StringTable5.Lookup(-844711639), StringTable5.Lookup(-844755696)).Replace(StringTable5.Lookup(-844711619), StringTable5.Lookup(-844756039))
			.Replace(StringTable5.Lookup(-844711486), StringTable5.Lookup(-844753855))
			.Replace(StringTable5.Lookup(-844684822), StringTable5.Lookup(-844745277))
			.Replace(StringTable5.Lookup(-844684803), StringTable5.Lookup(-844757569));
	}

	/// <summary>
	/// For example, 96 becomes 72.
	/// </summary>
	internal static float ScaleByThreeQuarters(float value)
	{
		return value * 0.75f;
	}

	internal static XmlNode AppendXmlDeclaration(XmlDocument document)
	{
		// The standalone argument is null, so the declaration carries only version and encoding.
		XmlNode newChild = document.CreateXmlDeclaration(StringTable5.Lookup(-844710732), StringTable5.Lookup(-845092251), null);
		return document.AppendChild(newChild);
	}

	internal static float ParseSingle(string text)
	{
		// NumberStyles.Any with the invariant culture accepts '.' as the decimal point on every
		// machine, along with signs, exponents and group separators.
		return float.Parse(text, NumberStyles.Any, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Trims and splits on both ordinary spaces and non-breaking spaces, so values such as "1 2.5
	/// 3" give {1, 2.5, 3}. Each part goes through ParseSingle and its format rules.
	/// </summary>
	internal static float[] ParseSingleArray(string text)
	{
		char[] separators = new char[2] { ' ', '\u00A0' };
		string[] parts = text.Trim(separators).Split(separators);
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = ParseSingle(parts[i]);
		}
		return values;
	}

	/// <summary>
	/// Expects space- or non-breaking-space-separated "x,y" pairs, such as "0,0 10,5", which gives
	/// two points.
	/// </summary>
	internal static PointF[] ParsePointArray(string text)
	{
		string[] parts = text.Split(new char[2] { ' ', '\u00A0' });
		PointF[] points = new PointF[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			string[] coordinates = parts[i].Split(new char[1] { ',' });
			points[i] = new PointF(float.Parse(coordinates[0], NumberStyles.Any, CultureInfo.InvariantCulture), float.Parse(coordinates[1], NumberStyles.Any, CultureInfo.InvariantCulture));
		}
		return points;
	}

	/// <summary>
	/// Each value is followed by a space and the final trailing space is trimmed, so {1, 2} joins
	/// with single spaces and an empty array gives an empty string.
	/// </summary>
	internal static string FormatSingles(float[] values)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (float value in values)
		{
			stringBuilder.Append(Conversions.FormatDoubleOrBlank(value)).Append(' ');
		}
		return stringBuilder.ToString().TrimEnd(' ');
	}

	internal static int ParseInt(string text)
	{
		return int.Parse(text, NumberStyles.Any, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Only the integer 1 is true; any other integer is false, and non-numeric text throws from
	/// int.Parse.
	/// </summary>
	internal static bool ParseBool(string text)
	{
		return int.Parse(text, NumberStyles.Any, CultureInfo.InvariantCulture) == 1;
	}

	/// <summary>
	/// Null or empty text is false; otherwise surrounding spaces are trimmed and the case is
	/// lowered before comparing with the table string.
	/// </summary>
	internal static bool IsTrueText(string text)
	{
		if (!string.IsNullOrEmpty(text))
		{
			return text.Trim(' ').ToLowerInvariant() == StringTable5.Lookup(-844711448);
		}
		return false;
	}

	/// <summary>
	/// Reads exactly count comma-separated values and ignores any extra parts. Positive infinity is
	/// stored as 0. Too few parts, or a part that does not parse, is reported as one
	/// ArgumentException quoting the whole text.
	/// </summary>
	private static float[] ParseSingles(string text, int count)
	{
		float[] values = new float[count];
		int index = 0;
		string[] parts = text.Split(',');
		try
		{
			while (index++ < count)
			{
				float value = ParseSingle(parts[index - 1].Trim(' ', '\u00A0'));
				values[index - 1] = ((value != float.PositiveInfinity) ? value : 0f);
			}
		}
		catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844204174), text));
		}
		return values;
	}

	/// <summary>
	/// Like ParseSingles with six values, but an infinite value of either sign is replaced by its
	/// identity-matrix entry: 1 for the first four positions and 0 for the two offsets. For
	/// example, "inf,0,0,1,5,6" gives 1,0,0,1,5,6.
	/// </summary>
	private static float[] ParseMatrixValues(string text, DocumentContext4 context)
	{
		float[] values = new float[6];
		int index = 0;
		string[] parts = text.Split(',');
		try
		{
			while (index++ < 6)
			{
				float value = ParseSingle(parts[index - 1].Trim(' ', '\u00A0'));
				if (float.IsPositiveInfinity(value) || float.IsNegativeInfinity(value))
				{
					ReportInvalidValue(DateTime.Now.ToString() + StringTable5.Lookup(-844204256) + text + StringTable5.Lookup(-844204083) + context.GetCurrentState().Key.ToString() + StringTable5.Lookup(-844207418));
					values[index - 1] = ((index - 1 > 3) ? 0 : 1);
				}
				else
				{
					values[index - 1] = value;
				}
			}
		}
		catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844204174), text));
		}
		return values;
	}

	/// <summary>
	/// Returns null for absent or empty text, so callers must handle a missing transform; otherwise
	/// the six values go to AffineMatrix in text order.
	/// </summary>
	internal static AffineMatrix ParseMatrix(string text, DocumentContext4 context)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		float[] values = ParseMatrixValues(text, context);
		return new AffineMatrix(values[0], values[1], values[2], values[3], values[4], values[5]);
	}

	public static PointF ParsePoint(string text)
	{
		float[] values = ParseSingles(text, 2);
		return new PointF(values[0], values[1]);
	}

	public static System.Drawing.SizeF ParseSize(string text)
	{
		float[] values = ParseSingles(text, 2);
		return new System.Drawing.SizeF(values[0], values[1]);
	}

	public static RectangleF ParseRect(string text)
	{
		float[] values = ParseSingles(text, 4);
		return new RectangleF(values[0], values[1], values[2], values[3]);
	}

	/// <summary>
	/// Reads a property that may be given either as an attribute or as a property element whose
	/// XPath is built from the element name and the property name, resolved with the current
	/// state's namespace manager. An empty attribute, an attribute together with an element, or
	/// more than one element throws. Otherwise the attribute, the single element or null is
	/// returned.
	/// </summary>
	internal static XmlNode SelectSingleAttributeOrNode(DocumentContext4 context, XmlElement element, string name)
	{
		XmlAttribute xmlAttribute = element.Attributes[name];
		if (xmlAttribute != null && string.IsNullOrEmpty(xmlAttribute.Value))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, element.Name));
		}
		XmlNodeList xmlNodeList = element.SelectNodes(StringTable5.Lookup(-844207997) + element.Name + StringTable5.Lookup(-844757322) + name, context.GetCurrentState().Value.GetResources().GetNamespaceManager());
		if ((xmlAttribute != null && xmlNodeList.Count > 0) || xmlNodeList.Count > 1)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844204148), name, element.Name));
		}
		if (xmlAttribute == null)
		{
			if (xmlNodeList.Count != 1)
			{
				return null;
			}
			return xmlNodeList[0];
		}
		return xmlAttribute;
	}

	/// <summary>
	/// A missing attribute gives null text, so a required one throws and an optional one returns
	/// defaultValue. A present but empty value is treated the same way.
	/// </summary>
	internal static float GetSingleAttribute(XmlElement element, string name, float defaultValue, bool required)
	{
		string text = ((element.Attributes[name] != null) ? element.Attributes[name].Value : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, element.Name));
		}
		if (!string.IsNullOrEmpty(text))
		{
			return ParseSingle(text);
		}
		return defaultValue;
	}

	internal static float[] GetSingleArrayAttribute(XmlElement element, string name)
	{
		if (element.Attributes[name] != null)
		{
			return ParseSingleArray(element.Attributes[name].Value);
		}
		return null;
	}

	internal static string GetStringAttribute(XmlElement element, string name, bool required)
	{
		string text = ((element.Attributes[name] != null) ? element.Attributes[name].Value : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, element.Name));
		}
		// An optional missing attribute is returned as an empty string, never null.
		return text ?? string.Empty;
	}

	internal static string GetInnerXmlAttribute(XmlElement element, string name, bool required)
	{
		// InnerXml returns the value in its escaped markup form, unlike Value in
		// GetStringAttribute.
		string text = ((element.Attributes[name] != null) ? element.Attributes[name].InnerXml : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, element.Name));
		}
		return text ?? string.Empty;
	}

	internal static bool GetBoolAttribute(XmlElement element, string name, bool required)
	{
		string text = ((element.Attributes[name] != null) ? GetStringAttribute(element, name, false) : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, element.Name));
		}
		return IsTrueText(text);
	}

	/// <summary>
	/// Empty text gives default(T). Enum.Parse is case-sensitive here, and a name it rejects is
	/// rethrown as an ArgumentException naming the element and attribute.
	/// </summary>
	internal static T GetEnumAttribute<T>(XmlElement element, string name, bool required)
	{
		T result = default(T);
		string text = GetStringAttribute(element, name, required);
		try
		{
			result = ((!string.IsNullOrEmpty(text)) ? ((T)Enum.Parse(typeof(T), text)) : default(T));
		}
		catch (ArgumentException)
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844204112), element.Name, name));
		}
		return result;
	}

	/// <summary>
	/// The text must hold two comma-separated numbers, which ParsePoint parses under the
	/// ParseSingles rules.
	/// </summary>
	internal static PointF GetPointAttribute(XmlElement element, string name, bool required)
	{
		string text = ((element.Attributes[name] != null) ? GetStringAttribute(element, name, false) : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, element.Name));
		}
		return ParsePoint(text);
	}

	/// <summary>
	/// elementName is used only in the error message, so the caller can report a name other than
	/// element.Name.
	/// </summary>
	internal static System.Drawing.SizeF GetSizeAttribute(XmlElement element, string name, bool required, string elementName)
	{
		string text = ((element.Attributes[name] != null) ? GetStringAttribute(element, name, false) : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, elementName));
		}
		return ParseSize(text);
	}

	internal static RectangleF GetRectAttribute(XmlElement element, string name, bool required, string elementName)
	{
		string text = ((element.Attributes[name] != null) ? GetStringAttribute(element, name, false) : null);
		if (required && string.IsNullOrEmpty(text))
		{
			throw new ArgumentException(string.Format(StringTable5.Lookup(-844220612), name, elementName));
		}
		return ParseRect(text);
	}

	internal static XpsFillRule ParseFillRule(DocumentContext4 context, XmlAttribute attribute, List<MoveSegment> figures)
	{
		return ParseFillRule(context, attribute.Value, figures);
	}

	/// <summary>
	/// Scans the data one character at a time. Tabs and newlines count as spaces, and every letter
	/// except E/e starts a command (E/e stays inside numbers as an exponent). Commas and whitespace
	/// end a number token. When a new letter arrives, the pending token is flushed and the previous
	/// command runs with its collected values. The result starts as EvenOdd and changes only when
	/// an F command runs.
	/// </summary>
	internal static XpsFillRule ParseFillRule(DocumentContext4 context, string data, List<MoveSegment> figures)
	{
		XpsFillRule result = XpsFillRule.EvenOdd;
		PointF lastControlPoint = PointF.Empty;
		PointF currentPoint = PointF.Empty;
		char command = '\0';
		List<float> values = new List<float>();
		StringBuilder stringBuilder = new StringBuilder();
		MoveSegment figure = null;
		for (int i = 0; i < data.Length; i++)
		{
			char current = data[i];
			if (current == '\t' || current == '\n')
			{
				current = ' ';
			}
			if (char.IsLetter(current) && current != 'E' && current != 'e')
			{
				if (command != 0)
				{
					if (stringBuilder.Length > 0)
					{
						float value = ParseSingle(stringBuilder.ToString());
						values.Add(value);
						stringBuilder = new StringBuilder();
					}
					float[] array = values.ToArray();
					if (command == 'f' || command == 'F')
					{
						// An F value of 0 selects EvenOdd; any other value selects NonZero.
						result = (array[0].Equals(0f) ? XpsFillRule.EvenOdd : XpsFillRule.NonZero);
					}
					else
					{
						// The figure returned by AppendPathSegment replaces the local one, because
						// move and close commands start a new figure.
						figure = AppendPathSegment(context, command, array, figures, figure, ref currentPoint, ref lastControlPoint);
					}
					values.Clear();
				}
				command = current;
			}
			else if (current == ',' || char.IsWhiteSpace(current))
			{
				if (stringBuilder.Length > 0)
				{
					float value = ParseSingle(stringBuilder.ToString());
					values.Add(value);
					stringBuilder = new StringBuilder();
				}
			}
			else
			{
				stringBuilder.Append(current);
			}
		}
		// Runs the final command, which has no following letter to trigger it.
		if (command != 0)
		{
			if (stringBuilder.Length > 0)
			{
				float value = ParseSingle(stringBuilder.ToString());
				values.Add(value);
			}
			float[] lastValues = values.ToArray();
			figure = AppendPathSegment(context, command, lastValues, figures, figure, ref currentPoint, ref lastControlPoint);
		}
		// The last open figure is kept only if it has segments, or if it is the sole figure, so a
		// bare move still yields one figure.
		if (figure != null && (figure.GetSegmentCount() > 0 || figures.Count == 0))
		{
			figures.Add(figure);
		}
		return result;
	}

	/// <summary>
	/// Appends the segments for one command to the open figure and returns the figure to use next.
	/// Lowercase commands are relative to the current point and, except m, lock their segments;
	/// uppercase commands use absolute coordinates. Drawing commands rely on a figure opened by an
	/// earlier m, M, z or Z. On return, currentPoint and lastControlPoint are written back for the
	/// next call.
	/// </summary>
	private static MoveSegment AppendPathSegment(DocumentContext4 context, char command, float[] values, List<MoveSegment> figures, MoveSegment figure, ref PointF currentPoint, ref PointF lastControlPoint)
	{
		PointF controlPoint = lastControlPoint;
		float x = currentPoint.X;
		float y = currentPoint.Y;
		switch (command)
		{
		case 'm':
			if (figure != null && figure.GetSegmentCount() > 0)
			{
				figures.Add(figure);
			}
			figure = new MoveSegment(context);
			figure.SetRelative(true);
			// Every pair shifts the point; only the final sum becomes the start point. From
			// (10,10), "m 5 5 2 2" starts the figure at (17,17).
			for (int i = 0; i < values.Length; i += 2)
			{
				x += values[i];
				y += values[i + 1];
			}
			figure.SetStartPoint(new PointF(x, y));
			controlPoint = figure.GetStartPoint();
			break;
		case 'M':
			if (figure != null && figure.GetSegmentCount() > 0)
			{
				figures.Add(figure);
			}
			figure = new MoveSegment(context);
			// With several pairs, the last pair wins.
			for (int i = 0; i < values.Length; i += 2)
			{
				x = values[i];
				y = values[i + 1];
			}
			figure.SetStartPoint(new PointF(x, y));
			controlPoint = figure.GetStartPoint();
			break;
		case 'l':
		{
			List<PointF> points = new List<PointF>();
			PointF point = controlPoint;
			// Each pair is an offset from the previous point, so from (0,0) "l 1 0 0 1" gives
			// (1,0) then (1,1).
			for (int i = 0; i < values.Length; i += 2)
			{
				x += values[i];
				y += values[i + 1];
				point = new PointF(x, y);
				points.Add(point);
			}
			if (points.Count > 0)
			{
				PolyLineSegment segment = new PolyLineSegment(context, points.ToArray(), true);
				figure.AddSegment(segment);
				segment.SetLocked(true);
			}
			// With no values, point keeps the previous control point, so the control point is
			// unchanged.
			controlPoint = point;
			break;
		}
		case 'L':
		{
			List<PointF> points = new List<PointF>();
			PointF point = controlPoint;
			for (int i = 0; i < values.Length; i += 2)
			{
				x = values[i];
				y = values[i + 1];
				point = new PointF(x, y);
				points.Add(point);
			}
			if (points.Count > 0)
			{
				figure.AddSegment(new PolyLineSegment(context, points.ToArray(), true));
			}
			controlPoint = point;
			break;
		}
		case 'v':
		{
			List<PointF> points = new List<PointF>();
			PointF point = controlPoint;
			// Vertical commands move y only and horizontal ones move x only, keeping the other
			// coordinate of the current point.
			for (int i = 0; i < values.Length; i++)
			{
				y += values[i];
				point = new PointF(x, y);
				points.Add(point);
			}
			if (points.Count > 0)
			{
				PolyLineSegment segment = new PolyLineSegment(context, points.ToArray(), true);
				figure.AddSegment(segment);
				segment.SetLocked(true);
			}
			controlPoint = point;
			break;
		}
		case 'V':
		{
			List<PointF> points = new List<PointF>();
			PointF point = controlPoint;
			for (int i = 0; i < values.Length; i++)
			{
				y = values[i];
				point = new PointF(x, y);
				points.Add(point);
			}
			if (points.Count > 0)
			{
				figure.AddSegment(new PolyLineSegment(context, points.ToArray(), true));
			}
			controlPoint = point;
			break;
		}
		case 'h':
		{
			List<PointF> points = new List<PointF>();
			PointF point = controlPoint;
			for (int i = 0; i < values.Length; i++)
			{
				x += values[i];
				point = new PointF(x, y);
				points.Add(point);
			}
			if (points.Count > 0)
			{
				PolyLineSegment segment = new PolyLineSegment(context, points.ToArray(), true);
				figure.AddSegment(segment);
				segment.SetLocked(true);
			}
			controlPoint = point;
			break;
		}
		case 'H':
		{
			List<PointF> points = new List<PointF>();
			PointF point = controlPoint;
			for (int i = 0; i < values.Length; i++)
			{
				x = values[i];
				point = new PointF(x, y);
				points.Add(point);
			}
			if (points.Count > 0)
			{
				figure.AddSegment(new PolyLineSegment(context, points.ToArray(), true));
			}
			controlPoint = point;
			break;
		}
		case 'c':
		{
			List<PointF> points = new List<PointF>();
			float baseX = x;
			float baseY = y;
			for (int i = 0; i < values.Length; i += 2)
			{
				// Values come in groups of six, giving two control points and an end point. A
				// group that starts with fewer than six values left is dropped.
				if (i % 6 == 0 && i + 6 > values.Length)
				{
					break;
				}
				x = baseX + values[i];
				y = baseY + values[i + 1];
				PointF point = new PointF(x, y);
				points.Add(point);
				// i steps by 2, so i = 2, 8, 14 … marks the second control point of each curve,
				// which later smooth commands reflect.
				if ((i + 1) % 3 == 0)
				{
					controlPoint = point;
				}
				// i = 4, 10, 16 … is each curve's end point, which becomes the base for the next
				// group's offsets. From (0,0), "c 1 1 2 2 3 3 1 0 2 0 3 0" gives (1,1),(2,2),(3,3)
				// and then (4,3),(5,3),(6,3).
				if ((i + 2) % 3 == 0)
				{
					baseX = x;
					baseY = y;
				}
			}
			if (points.Count > 0)
			{
				CubicSegment cubic = new CubicSegment(context, points.ToArray(), true);
				figure.AddSegment(cubic);
				cubic.SetLocked(true);
			}
			break;
		}
		case 'C':
		{
			List<PointF> points = new List<PointF>();
			for (int i = 0; i < values.Length; i += 2)
			{
				if (i % 6 == 0 && i + 6 > values.Length)
				{
					break;
				}
				x = values[i];
				y = values[i + 1];
				PointF point = new PointF(x, y);
				points.Add(point);
				if ((i + 1) % 3 == 0)
				{
					controlPoint = point;
				}
			}
			if (points.Count > 0)
			{
				figure.AddSegment(new CubicSegment(context, points.ToArray(), true));
			}
			break;
		}
		case 'q':
		{
			List<PointF> points = new List<PointF>();
			float baseX = x;
			float baseY = y;
			for (int i = 0; i < values.Length; i += 2)
			{
				// Values come in groups of four: a control point and an end point. A group that
				// starts with fewer than four values left is dropped.
				if (i % 4 == 0 && i + 4 > values.Length)
				{
					break;
				}
				x = baseX + values[i];
				y = baseY + values[i + 1];
				PointF point = new PointF(x, y);
				points.Add(point);
				// The first pair of each group is the control point; the second pair (i % 4 == 2)
				// is the end point and becomes the new base.
				if (i % 4 == 0)
				{
					controlPoint = point;
				}
				if (i % 4 == 2)
				{
					baseX = x;
					baseY = y;
				}
			}
			if (points.Count > 0)
			{
				QuadraticSegment quadratic = new QuadraticSegment(context, points.ToArray(), true);
				figure.AddSegment(quadratic);
				quadratic.SetLocked(true);
			}
			break;
		}
		case 'Q':
		{
			List<PointF> points = new List<PointF>();
			for (int i = 0; i < values.Length; i += 2)
			{
				if (i % 4 == 0 && i + 4 > values.Length)
				{
					break;
				}
				x = values[i];
				y = values[i + 1];
				PointF point = new PointF(x, y);
				points.Add(point);
				if (i % 4 == 0)
				{
					controlPoint = point;
				}
			}
			if (points.Count > 0)
			{
				figure.AddSegment(new QuadraticSegment(context, points.ToArray(), true));
			}
			break;
		}
		case 's':
		{
			List<PointF> points = new List<PointF>();
			// Each four values give one cubic: the first control point mirrors the previous
			// control point through the current point, then come the given second control point
			// and the end point. From current (4,4) with previous control (3,3), the mirrored
			// point is (5,5). After a line or move the control point equals the current point, so
			// the mirror is the current point itself.
			for (int i = 0; i < values.Length; i += 4)
			{
				float startX = x;
				float startY = y;
				// The mirror is taken before x and y advance, so it uses the curve's start point.
				float reflectedX = 2f * x - controlPoint.X;
				float reflectedY = 2f * y - controlPoint.Y;
				x += values[i + 2];
				y += values[i + 3];
				controlPoint = new PointF(startX + values[i], startY + values[i + 1]);
				points.Add(new PointF(reflectedX, reflectedY));
				points.Add(controlPoint);
				points.Add(new PointF(x, y));
			}
			if (points.Count > 0)
			{
				CubicSegment cubic = new CubicSegment(context, points.ToArray(), true);
				figure.AddSegment(cubic);
				cubic.SetLocked(true);
			}
			break;
		}
		case 'S':
		{
			List<PointF> points = new List<PointF>();
			for (int i = 0; i < values.Length; i += 4)
			{
				float reflectedX = 2f * x - controlPoint.X;
				float reflectedY = 2f * y - controlPoint.Y;
				x = values[i + 2];
				y = values[i + 3];
				controlPoint = new PointF(values[i], values[i + 1]);
				points.Add(new PointF(reflectedX, reflectedY));
				points.Add(controlPoint);
				points.Add(new PointF(x, y));
			}
			if (points.Count > 0)
			{
				figure.AddSegment(new CubicSegment(context, points.ToArray(), true));
			}
			break;
		}
		case 'a':
		{
			// Each arc reads seven values: width and height, rotation angle, large-arc flag, sweep
			// flag (exactly 1 means clockwise) and the end point. Here the end point is offset
			// from the current point.
			for (int i = 0; i < values.Length; i += 7)
			{
				ArcSegment arc = new ArcSegment(context);
				arc.SetLocked(true);
				x += values[i + 5];
				y += values[i + 6];
				arc.SetPoint(new PointF(x, y));
				arc.SetSize(new System.Drawing.SizeF(values[i], values[i + 1]));
				arc.SetRotationAngle(values[i + 2]);
				arc.SetIsLargeArc(values[i + 3].Equals(1f));
				arc.SetSweepDirection(values[i + 4].Equals(1f) ? XpsSweepDirection.Clockwise : XpsSweepDirection.Counterclockwise);
				figure.AddSegment(arc);
			}
			break;
		}
		case 'A':
		{
			for (int i = 0; i < values.Length; i += 7)
			{
				ArcSegment arc = new ArcSegment(context);
				x = values[i + 5];
				y = values[i + 6];
				arc.SetPoint(new PointF(x, y));
				arc.SetSize(new System.Drawing.SizeF(values[i], values[i + 1]));
				arc.SetRotationAngle(values[i + 2]);
				arc.SetIsLargeArc(values[i + 3].Equals(1f));
				arc.SetSweepDirection(values[i + 4].Equals(1f) ? XpsSweepDirection.Clockwise : XpsSweepDirection.Counterclockwise);
				figure.AddSegment(arc);
			}
			break;
		}
		case 'z':
		case 'Z':
			// The closed figure is stored right away, and a new unflagged figure starts at the
			// current point, so drawing can continue without another move.
			figure.SetClosed(true);
			figures.Add(figure);
			figure = new MoveSegment(context);
			figure.SetStartPoint(new PointF(x, y));
			break;
		}
		// Writing both back through ref lets the next command, called by ParseFillRule, continue
		// from this end point and reflect this control point.
		lastControlPoint = controlPoint;
		currentPoint = new PointF(x, y);
		return figure;
	}
}
