/*
 * Builds a watermark artifact whose text state defaults to a font from FontRepository, size 10 and
 * black. WriteContent nests three dictionaries under the parent of the XForm's heno node. It then
 * builds an XML document from the artifact's text, font, colour, an optional extra element and
 * gwtv, and saves it to memory. The bytes pass through a cipher and a filter into a new stream
 * dictionary. That stream is finally linked from the innermost dictionary by an indirect
 * reference.
 */
using System.Globalization;

using System.Xml;

using System.IO;

using System.Collections.Generic;

using DraneZo.Text;
using DraneZo.Operators;
using System;

namespace DraneZo
{
	/// <summary>
	/// Watermark stamp which will be added on every page of the document if specified
	/// </summary>
	public class WatermarkArtifact : Artifact
	{
		/// <summary>
		/// Field initializers run before constructor bodies, so InitializeTextState already sees 10
		/// here.
		/// </summary>
		private float _defaultFontSize = 10f;

		public WatermarkArtifact()
			: base(ArtifactType.Pagination, ArtifactSubtype.Watermark)
		{

			InitializeTextState();
		}

		internal WatermarkArtifact(ArtifactCollection collection, Artifact.abcp container, List<Operator> ops, IDictionaryNode current)
			: base(collection, container, ops, current)
		{

			// gwth is replaced with fresh defaults after the base constructor has run with the
			// loaded operators.
			InitializeTextState();
		}

		private void InitializeTextState()
		{
			base.gwth = new DraneZo.Text.TextState();
			base.gwth.Font = FontRepository.FindFont(StringDecoder.cnxq(-1297754560), true);
			base.gwth.FontSize = _defaultFontSize;
			base.gwth.ForegroundColor = Color.Black;
		}

		/// <summary>
		/// Produces a default instance, with no operators or collection attached.
		/// </summary>
		internal override Artifact CreateInstance()
		{
			return new WatermarkArtifact();
		}

		internal override Artifact __n97f7dcc5aeca9ff15095ca00()
		{
			// The cast throws InvalidCastException if the base copy is not a WatermarkArtifact.
			return (WatermarkArtifact)base.__n97f7dcc5aeca9ff15095ca00();
		}

		internal override void WriteContent(XForm img)
		{
			IDictionaryNode dictionary = img.heno.GetParent();
			INodeInfo node = dictionary;
			ContentStream item = new ContentStream(node);
			// item is the innermost dictionary: item sits inside val, and val sits inside the
			// parent dictionary. item receives the stream reference at the end.
			item.SetItem(StringDecoder.cnxq(-1297629253), new NameObject2(StringDecoder.cnxq(-1297279978)));
			ContentStream val = new ContentStream(node);
			val.SetItem(StringDecoder.cnxq(-1297483843), item);
			dictionary.SetItem(StringDecoder.cnxq(-1297997486), val);
			StreamDictionary stream = new StreamDictionary(node);
			XmlDocument xmlDocument = new XmlDocument();
			XmlNode xmlNode = xmlDocument.CreateElement(StringDecoder.cnxq(-1297518688));
			if (gwtg != null)
			{
				String value = string.Empty;
				// Items are joined with a separator, so "A","B" gives "A", separator, "B". While
				// the accumulated value is still empty no separator is added, so a leading empty
				// item adds none.
				foreach (String item2 in gwtg)
				{
					if (value != string.Empty)
					{
						value += StringDecoder.cnxq(-1297775857);
					}
					value += item2;
				}
				xmlNode.InnerText = value;
			}
			if (gwth != null)
			{
				XmlNode xmlNode2 = xmlDocument.CreateElement(StringDecoder.cnxq(-1297753338));
				XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297765068));
				// When hecq() is null, the font attribute is still appended but has no value.
				if (gwth.hecq() != null)
				{
					xmlAttribute.Value = gwth.hecq().FontName;
				}
				XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297744838));
				xmlAttribute2.Value = gwth.FontSize.ToString(CultureInfo.InvariantCulture);
				xmlNode2.Attributes.Append(xmlAttribute);
				xmlNode2.Attributes.Append(xmlAttribute2);
				xmlNode.AppendChild(xmlNode2);
			}
			XmlNode xmlNode3 = xmlDocument.CreateElement(StringDecoder.cnxq(-1297759660));
			XmlAttribute obj = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297744347));
			XmlAttribute xmlAttribute3 = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297774970));
			XmlAttribute xmlAttribute4 = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297770745));
			if (gwth != null)
			{
				XmlAttribute xmlAttribute5 = obj;
				// Each channel is scaled to the range 0..1, for example R=128 gives 128/255 ≈
				// 0.50196. The invariant culture keeps a dot as the decimal mark.
				double num = (double)(int)gwth.ForegroundColor.ToRgb().R / 255.0;
				xmlAttribute5.Value = num.ToString(CultureInfo.InvariantCulture);
				XmlAttribute obj2 = xmlAttribute3;
				double num2 = (double)(int)gwth.ForegroundColor.ToRgb().G / 255.0;
				obj2.Value = num2.ToString(CultureInfo.InvariantCulture);
				XmlAttribute obj3 = xmlAttribute4;
				double num3 = (double)(int)gwth.ForegroundColor.ToRgb().B / 255.0;
				obj3.Value = num3.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				// Without a text state, all three channels get the same constant.
				obj.Value = StringDecoder.cnxq(-1297773347);
				xmlAttribute3.Value = StringDecoder.cnxq(-1297773347);
				xmlAttribute4.Value = StringDecoder.cnxq(-1297773347);
			}
			xmlNode3.Attributes.Append(obj);
			xmlNode3.Attributes.Append(xmlAttribute3);
			xmlNode3.Attributes.Append(xmlAttribute4);
			xmlNode.AppendChild(xmlNode3);
			// Only whether gwtk is set matters here; its contents are never written, and the
			// element gets fixed attribute values.
			if (gwtk != null)
			{
				XmlNode xmlNode4 = xmlDocument.CreateElement(StringDecoder.cnxq(-1297518664));
				XmlAttribute xmlAttribute6 = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297765068));
				XmlAttribute xmlAttribute7 = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297767080));
				xmlAttribute7.Value = string.Empty;
				xmlAttribute6.Value = StringDecoder.cnxq(-1297518711);
				xmlNode4.Attributes.Append(xmlAttribute7);
				xmlNode4.Attributes.Append(xmlAttribute6);
				xmlNode.AppendChild(xmlNode4);
			}
			XmlNode xmlNode5 = xmlDocument.CreateElement(StringDecoder.cnxq(-1297246888));
			XmlAttribute xmlAttribute8 = xmlDocument.CreateAttribute(StringDecoder.cnxq(-1297774868));
			// Always written, formatted with the invariant culture.
			xmlAttribute8.Value = gwtv.ToString(CultureInfo.InvariantCulture);
			xmlNode5.Attributes.Append(xmlAttribute8);
			xmlNode.AppendChild(xmlNode5);
			xmlDocument.AppendChild(xmlNode);
			MemoryStream memoryStream = new MemoryStream();
			xmlDocument.Save(memoryStream);
			IStreamTransform filter = ObjectRegistry.asyu(NullMarker.Revision2);
			// The filter and the cipher are both obtained for NullMarker.Revision2.
			ICipherTransform cipher = TransformFactory.freg(NullMarker.Revision2);
			IDictionaryNode resources = new ContentStream(node);
			// The cipher transforms the whole saved XML byte array together with a new resources
			// dictionary. Its output is then passed through the filter into the stream.
			byte[] array = cipher.__nf1dacc61ebcd46b96afa76b5(memoryStream.ToArray(), resources);
			stream.GetItems2().__n44f0a7dc0a326c28259d3db5(filter, resources, new MemoryStream(array));
			// The reference uses a number taken from the node's xref table and generation 0.
			item.SetItem(StringDecoder.cnxq(-1297519293), new PdfIndirectReference(node, node.XrefTable().__n35b0b83e9e824984a916efc6(), 0, stream));
		}
	}
}
