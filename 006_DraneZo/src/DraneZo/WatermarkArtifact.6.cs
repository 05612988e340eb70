/*
 * Defines a watermark artifact whose text state starts as a default font at size 10 in black; both
 * constructors set this. FillXForm writes into the form's resources a pair of nested ExtGState
 * dictionaries plus an XML description of the watermark. That description holds the text lines
 * joined by newlines, the font name and size, the RGB color as fractions of 1, an image element
 * when an image is set, and the opacity. The XML is Flate-encoded into a stream that the inner
 * dictionary references.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using DraneZo.Text;

namespace DraneZo
{
	/// <summary>
	///     Creates a watermark artifact class, which can be added to<see cref="P:DraneZo.Document.Watermarks" /> collection.
	/// </summary>
	public class WatermarkArtifact : Artifact
	{
		/// <summary>
		/// Font size applied by InitTextState.
		/// </summary>
		private float _defaultFontSize = 10f;

		public WatermarkArtifact()
			: base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
		{
			InitTextState();
		}

		internal WatermarkArtifact(ArtifactCollection collection, ArtifactInfo info, List<Operator> operators, INamedNodeCollection resources)
			: base(collection, info, operators, resources)
		{
			// The text state is reset to the defaults after the base constructor has run.
			InitTextState();
		}

		private void InitTextState()
		{
			_textState = new TextState();
			_textState.Font = GetDefaultFont();
			_textState.FontSize = _defaultFontSize;
			_textState.ForegroundColor = Color.Black;
		}

		internal override Artifact CreateInstance()
		{
			return new WatermarkArtifact();
		}

		internal override Artifact Clone()
		{
			// The cast throws InvalidCastException if the base returns another artifact type.
			return (WatermarkArtifact)base.Clone();
		}

		internal override void FillXForm(XForm xForm)
		{
			// Every dictionary and the stream below are created on this resources collection.
			INamedNodeCollection resources = xForm._resources.GetOwner2();
			ExtGStateDictionary pieceDictionary = new ExtGStateDictionary(resources);
			pieceDictionary.Set(StringTable.GetString(516143962), new PdfName(StringTable.GetString(516505025)));
			ExtGStateDictionary outerDictionary = new ExtGStateDictionary(resources);
			outerDictionary.Set(StringTable.GetString(516766519), pieceDictionary);
			// The inner dictionary is placed inside the outer one, and the outer one is registered
			// in the resources.
			resources.Set(StringTable.GetString(516312358), outerDictionary);
			// Created here but filled only at the end, after the XML is encoded.
			PdfStream dataStream = new PdfStream(resources);
			XmlDocument xmlDocument = new XmlDocument();
			XmlNode xmlNode = xmlDocument.CreateElement(StringTable.GetString(516725152));
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			foreach (string line in Lines)
			{
				// A separator goes in only once the builder holds text, so lines "A" and "B" give
				// "A\nB" with no leading newline.
				if (stringBuilder.Length > 0)
				{
					stringBuilder.Append('\n');
				}
				stringBuilder.Append(line);
			}
			// Set before any child is appended, because assigning InnerText replaces an element's
			// children.
			xmlNode.InnerText = stringBuilder.ToString();
			if (_textState != null)
			{
				XmlNode xmlNode2 = xmlDocument.CreateElement(StringTable.GetString(516020419));
				XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable.GetString(516009713));
				// Without a font, the attribute is still appended but has no value set.
				if (_textState.GetFont() != null)
				{
					xmlAttribute.Value = _textState.GetFont().FontName;
				}
				XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute(StringTable.GetString(516030463));
				xmlAttribute2.Value = _textState.FontSize.ToString(CultureInfo.InvariantCulture);
				xmlNode2.Attributes.Append(xmlAttribute);
				xmlNode2.Attributes.Append(xmlAttribute2);
				xmlNode.AppendChild(xmlNode2);
			}
			XmlNode xmlNode3 = xmlDocument.CreateElement(StringTable.GetString(516014481));
			XmlAttribute xmlAttribute3 = xmlDocument.CreateAttribute(StringTable.GetString(516029920));
			XmlAttribute xmlAttribute4 = xmlDocument.CreateAttribute(StringTable.GetString(515999043));
			XmlAttribute xmlAttribute5 = xmlDocument.CreateAttribute(StringTable.GetString(516003010));
			if (_textState != null)
			{
				// Each channel is scaled to 0–1, so 255 gives "1" and 128 gives about 0.50196; the
				// invariant culture keeps '.' as the decimal separator.
				xmlAttribute3.Value = ((double)_textState.ForegroundColor.ToRgb().R / 255.0).ToString(CultureInfo.InvariantCulture);
				xmlAttribute4.Value = ((double)_textState.ForegroundColor.ToRgb().G / 255.0).ToString(CultureInfo.InvariantCulture);
				xmlAttribute5.Value = ((double)_textState.ForegroundColor.ToRgb().B / 255.0).ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				// Without a text state, all three channels get the same fixed string.
				xmlAttribute3.Value = StringTable.GetString(515999964);
				xmlAttribute4.Value = StringTable.GetString(515999964);
				xmlAttribute5.Value = StringTable.GetString(515999964);
			}
			xmlNode3.Attributes.Append(xmlAttribute3);
			xmlNode3.Attributes.Append(xmlAttribute4);
			xmlNode3.Attributes.Append(xmlAttribute5);
			xmlNode.AppendChild(xmlNode3);
			if (_image != null)
			{
				XmlNode xmlNode4 = xmlDocument.CreateElement(StringTable.GetString(516725176));
				XmlAttribute xmlAttribute6 = xmlDocument.CreateAttribute(StringTable.GetString(516009713));
				XmlAttribute xmlAttribute7 = xmlDocument.CreateAttribute(StringTable.GetString(516007581));
				// The image element carries one empty attribute and one fixed value; no image data
				// is written into the XML.
				xmlAttribute7.Value = string.Empty;
				xmlAttribute6.Value = StringTable.GetString(516725143);
				xmlNode4.Attributes.Append(xmlAttribute7);
				xmlNode4.Attributes.Append(xmlAttribute6);
				xmlNode.AppendChild(xmlNode4);
			}
			XmlNode xmlNode5 = xmlDocument.CreateElement(StringTable.GetString(516538301));
			XmlAttribute xmlAttribute8 = xmlDocument.CreateAttribute(StringTable.GetString(515999406));
			// The opacity is written with the invariant culture, like the other numbers.
			xmlAttribute8.Value = _opacity.ToString(CultureInfo.InvariantCulture);
			xmlNode5.Attributes.Append(xmlAttribute8);
			xmlNode.AppendChild(xmlNode5);
			xmlDocument.AppendChild(xmlNode);
			MemoryStream memoryStream = new MemoryStream();
			xmlDocument.Save(memoryStream);
			// The transformer and the encoder both use FlateDecode, so the stored bytes match the
			// filter declared for the stream.
			IStreamTransformer transformer = TransformerFactory.Create(StreamFilter2.FlateDecode);
			IStreamEncoder encoder = FilterFactory.CreateEncoder(StreamFilter2.FlateDecode);
			INamedNodeCollection parameters = new ExtGStateDictionary(resources);
			byte[] bytes = encoder.Encode(memoryStream.ToArray(), parameters);
			dataStream.GetContent().SetData(transformer, parameters, new MemoryStream(bytes));
			// The stream is wrapped in an entry with the next id from the resources' style and
			// generation 0, then set on the inner dictionary.
			pieceDictionary.Set(StringTable.GetString(516725697), new PdfEntryBuilder(resources, resources.GetStyle().GetNextId(), 0, dataStream));
		}
	}
}
