using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Writes values as XML elements and attributes.
/// </summary>
internal sealed class HeaderCollection
{
	/// <summary>
	/// Initializes a new instance of the <see cref="HeaderCollection" /> class.
	/// </summary>
	/// <param name="optionsCollection">The optionsCollection.</param>
	/// <param name="path">The path.</param>
	public HeaderCollection(StreamHandler optionsCollection, Stream path)
	{
		// The writer writes to the stream that is passed in.
		this.xmlWriter = new SafeXmlWriter(path, true);
		this.options = optionsCollection;
	}
	/// <summary>
	/// Writes the start element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	public void BeginName(string elementName)
	{
		this.xmlWriter.StartElement(elementName);
	}
	/// <summary>
	/// Writes the start of the document.
	/// </summary>
	/// <param name="value">The value.</param>
	public void BeginField(string value)
	{
		this.xmlWriter.StartDocument(value);
	}
	/// <summary>
	/// Writes the end element.
	/// </summary>
	public void EndName()
	{
		this.xmlWriter.EndElement();
	}
	/// <summary>
	/// Writes the end of the document.
	/// </summary>
	public void EndField()
	{
		this.xmlWriter.EndDocument();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteSection(string elementName, int value)
	{
		this.BeginName(elementName);
		// Numbers are formatted with the Culture from the options, so the output depends on that
		// setting.
		this.WriteRaw(value.ToString(this.options.Culture));
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="matrix">The matrix.</param>
	public void WriteSection(string elementName, TransformMatrix4 matrix)
	{
		this.BeginName(elementName);
		// All six matrix components use the same numeric format string and culture. WriteProperty
		// for a matrix repeats this formatting as an attribute.
		this.WriteRaw(string.Format(StringDecoder2.GetString(1580887687),
			matrix.ffsw().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffsx().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffsy().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffsz().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffta().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.fftb().ToString(StringDecoder2.GetString(1580717644), this.options.Culture)));
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="rectangle">The rectangle.</param>
	public void WriteSection(string elementName, RectangleF rectangle)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580565930), rectangle.X);
		this.WriteProperty(StringDecoder2.GetString(1580565922), rectangle.Y);
		this.WriteProperty(StringDecoder2.GetString(1580725513), rectangle.Width);
		this.WriteProperty(StringDecoder2.GetString(1580722793), rectangle.Height);
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="pos">The position.</param>
	public void WriteSection(string elementName, PointF pos)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580565930), pos.X);
		this.WriteProperty(StringDecoder2.GetString(1580565922), pos.Y);
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="sz">The sz.</param>
	public void WriteSection(string elementName, SizeF sz)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580725513), sz.Width);
		this.WriteProperty(StringDecoder2.GetString(1580722793), sz.Height);
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="formField">The formField.</param>
	public void WriteSection(string elementName, StrokeStyle5 formField)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1581166737), formField.Modifier());
		// The compound and dash arrays are written only when they are non-null and non-empty. All
		// other stroke values are always written.
		if (formField.CompoundArray() != null && formField.CompoundArray().Length > 0)
		{
			this.WriteProperty(StringDecoder2.GetString(1580887911), formField.CompoundArray());
		}
		this.WriteProperty(StringDecoder2.GetString(1580887923), formField.DashCap());
		this.WriteProperty(StringDecoder2.GetString(1581200229), formField.DashOffset());
		if (formField.DashPattern() != null && formField.DashPattern().Length > 0)
		{
			this.WriteProperty(StringDecoder2.GetString(1580950478), formField.DashPattern());
		}
		this.WriteProperty(StringDecoder2.GetString(1580887809), formField.DashStyle());
		this.WriteProperty(StringDecoder2.GetString(1580887825), formField.EndCap());
		this.WriteProperty(StringDecoder2.GetString(1581119461), formField.LineJoin());
		this.WriteProperty(StringDecoder2.GetString(1580950488), formField.MiterLimit());
		this.WriteProperty(StringDecoder2.GetString(1580887844), formField.StartCap());
		this.WriteProperty(StringDecoder2.GetString(1580725513), formField.Width());
		// The brush is written as a nested child element, after all the attributes of this
		// element.
		this.WriteSection(StringDecoder2.GetString(1580887861), formField.Brush());
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="xfa">The font.</param>
	public void WriteSection(string elementName, TextFont xfa)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580888009), xfa.GetSize());
		this.WriteProperty(StringDecoder2.GetString(1580722849), xfa.GetStyle());
		this.WriteProperty(StringDecoder2.GetString(1580571839), xfa.GetFontName());
		this.WriteProperty(StringDecoder2.GetString(1580888024), xfa.GetCaps());
		// Font data is measured only when the options are active. The stream is rewound first so
		// the whole font is read.
		if (this.options.IsActive())
		{
			using (Stream stream = xfa.GetFont().fvax().__nca85de61dbd5f0b7cc04b3a5())
			{
				stream.Seek(0, System.IO.SeekOrigin.Begin);
				// A MemoryStream is copied directly. Any other stream is read to its end.
				byte[] data = (stream as MemoryStream)?.ToArray() ?? UtilityHelpers.ReadAllBytes(stream);
				// The measured length is written through the session writer, not through this
				// element's writer.
				var uncompressStreamLength = this.options.GetContext().gczl(data);
				this.options.GetSession().WriteProperty(StringDecoder2.GetString(1580888041), uncompressStreamLength);
			}
		}
		this.EndName();
	}
	/// <summary>
	/// Writes the element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="data">Raw data</param>
	public void WriteSection(string elementName, byte[] data)
	{
		this.BeginName(elementName);

		int uncompressStreamLength = this.options.GetContext().gczl(data);
		this.options.GetSession().WriteProperty(StringDecoder2.GetString(1580888041), uncompressStreamLength);
		this.EndName();
	}
	/// <summary>
	/// Updates each item with the compressed length of its serialized data.
	/// </summary>
	/// <param name="source">The items.</param>
	public void WriteCompressedItems(ChannelData source)
	{
		// A null source or a null value array is ignored.
		if (source == null || source.GetIndexedValues() == null)
		{
			return;
		}
		for (int index = 0; index < source.GetIndexedValues().Length; index++)
		{
			// Each item is written to its own buffer, and the item then receives the length
			// measured from those bytes.
			using (var writer = new BinaryWriter(new MemoryStream()))
			{
				source.GetIndexedValues()[index].dsvd(writer);
				source.GetIndexedValues()[index].dsux(this.options.GetContext().gczl(((MemoryStream)writer.BaseStream).ToArray()));
			}
		}
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteSection(string elementName, string value)
	{
		this.BeginName(elementName);
		this.WriteRaw(value);
		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="values">The values.</param>
	public void WriteSection(string elementName, string[] values)
	{
		this.BeginName(elementName);
		// Each string becomes its own child element with the same fixed name.
		foreach (string value in values)
		{
			this.WriteSection(StringDecoder2.GetString(1581165105), value);
		}
		this.EndName();
	}
	/// <summary>
	/// Writes the items as name and value pairs.
	/// </summary>
	/// <param name="items">The items.</param>
	public void WriteItems(HeaderCollection2 items)
	{
		// An empty collection writes nothing, not even the wrapper element.
		if (items.Count() != 0)
		{
			this.BeginName(StringDecoder2.GetString(1580887552));
			foreach (StringPair2 pair in items)
			{
				this.BeginName(StringDecoder2.GetString(1580321075));
				this.WriteProperty(StringDecoder2.GetString(1580722739), pair.GetFirst());
				this.WriteProperty(StringDecoder2.GetString(1580725621), pair.GetSecond());
				this.EndName();
			}
			this.EndName();
		}
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="pp">The pp.</param>
	public void WriteSection(string elementName, float[] pp)
	{
		this.BeginName(elementName);
		var sb = new StringBuilder();
		for (var i = 0; i < pp.Length; i++)
		{
			sb.Append(pp[i].ToString(StringDecoder2.GetString(1580717644), this.options.Culture));
			// Values are separated by single spaces, with no trailing space.
			if (i != pp.Length-1)
			{
				sb.Append(' ');
			}
		}
		this.WriteRaw(sb.ToString());
		this.EndName();
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="callout_line">The callout line.</param>
	public void WriteSection(string elementName, ElementKey callout_line)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580887283), callout_line.GetJump());

		// A page number of -1 means none, and then the attribute is left out. The destination name
		// is written only when it has length.
		if (callout_line.GetPageNumber() != -1)
			this.WriteProperty(StringDecoder2.GetString(1580483708), callout_line.GetPageNumber());

		if (UtilityHelpers.HasLength(callout_line.GetDestinationName()))
			this.WriteProperty(StringDecoder2.GetString(1580725578), callout_line.GetDestinationName());

		this.WriteSection(StringDecoder2.GetString(1580887264), callout_line.GetBounds());
		this.EndName();
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="data">The data.</param>
	public void WriteSection(string elementName, MultiLineLabel data)
	{
		this.BeginName(elementName);
		this.WriteSection(StringDecoder2.GetString(1580447914), data.GetPosition());
		this.WriteProperty(StringDecoder2.GetString(1580696750), data.GetLabel());
		this.WriteSection(StringDecoder2.GetString(1581033231), data.GetLines().ToArray());
		this.WriteSection(StringDecoder2.GetString(1580388836), data.GetSecondLines().ToArray());
		this.WriteProperty(StringDecoder2.GetString(1580461781), data.GetAlignment());

		this.EndName();
	}
	/// <summary>
	/// Writes the specified element name.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="rect">The range.</param>
	public void WriteSection(string elementName, ColorRange rect)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580887878), rect.GetMaximum());
		this.WriteProperty(StringDecoder2.GetString(1580887894), rect.GetMinimum());
		this.EndName();
	}

	public void WriteSection(string elementName, CropMargins value)
	{
		this.BeginName(elementName);
		this.WriteProperty(StringDecoder2.GetString(1580887168), value.GetLeft());
		this.WriteProperty(StringDecoder2.GetString(1580887185), value.GetRight());
		this.WriteProperty(StringDecoder2.GetString(1580887201), value.GetTop());
		this.WriteProperty(StringDecoder2.GetString(1580887223), value.GetBottom());
		this.EndName();
	}

	public void WriteSection(string elementName, Node5 value)
	{
		this.BeginName(elementName);
		this.options.OpenSession().espv(value);
		this.EndName();
	}

	public void WriteSection(string elementName, ScaledSource value)
	{
		this.BeginName(elementName);
		new FillSerializer(this.options).WriteFill(value);
		this.EndName();
	}

	public void WriteSection(string key, Enum en)
	{
		this.BeginName(key);
		this.WriteRaw(EnumNameConverter.FormatEnumByType(en));
		this.EndName();
	}

	#region Write core

	/// <summary>
	/// The xml writer
	/// </summary>
	private readonly SafeXmlWriter xmlWriter;

	/// <summary>
	/// The options
	/// </summary>
	private StreamHandler options;

	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteProperty(string elementName, double value)
	{
		this.WriteProperty(elementName, value.ToString(StringDecoder2.GetString(1580717644), this.options.Culture));
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteProperty(string elementName, float value)
	{
		this.WriteProperty(elementName, value.ToString(StringDecoder2.GetString(1580717644), this.options.Culture));
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteProperty(string elementName, int value)
	{
		this.WriteProperty(elementName, value.ToString(this.options.Culture));
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteProperty(string elementName, bool value)
	{
		this.WriteProperty(elementName, value.ToString(this.options.Culture));
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteProperty(string elementName, string value)
	{
		// All WriteProperty overloads end here, so they produce attributes. They must be called
		// before any child content of the current element is written.
		this.xmlWriter.WriteAttributeString(elementName, value);
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="matrix">The matrix.</param>
	public void WriteProperty(string elementName, TransformMatrix4 matrix)
	{
		this.WriteProperty(elementName, string.Format(StringDecoder2.GetString(1580887687),
			matrix.ffsw().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffsx().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffsy().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffsz().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.ffta().ToString(StringDecoder2.GetString(1580717644), this.options.Culture),
			matrix.fftb().ToString(StringDecoder2.GetString(1580717644), this.options.Culture)));
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="value">The value.</param>
	public void WriteProperty(string elementName, Enum value)
	{
		this.WriteValue(elementName, value);
	}
	/// <summary>
	/// Writes the element.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="elementName">The element name.</param>
	/// <param name="enumValue">The enum value.</param>
	public void WriteValue<T>(string elementName, T enumValue)
	{
		this.WriteProperty(elementName, enumValue.ToString());
	}
	/// <summary>
	/// Writes the color element.
	/// </summary>
	/// <param name="elementName">The element name.</param>
	/// <param name="color">The color.</param>
	public void WriteProperty(string elementName, ColorValue9 color)
	{
		// A colour is written as its ARGB integer, put into the format string.
		this.WriteProperty(elementName, String.Format(StringDecoder2.GetString(1580669058), ValueConverter5.FormatIntShort(color.ToArgbInt())));
	}

	public void WriteProperty(string elementName, float[] pp)
	{
		var sb = new System.Text.StringBuilder();
		for (var i = 0; i < pp.Length; ++i)
		{
			// Unlike the element form, this uses the default float format with no format string.
			sb.Append(pp[i].ToString(options.Culture));
			if (i != pp.Length - 1)
			{
				sb.Append(' ');
			}
		}
		WriteProperty(elementName, sb.ToString());
	}

	public void WriteRaw(string value)
	{
		this.xmlWriter.WriteString(value);
	}
	#endregion
}
