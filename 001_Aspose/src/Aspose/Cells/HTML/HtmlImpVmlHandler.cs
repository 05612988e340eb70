/*
 * Turns one conditional-comment VML block from imported HTML into XML and passes its top-level
 * elements to ProcessXmlRoot. ProcessVml and ProcessMsoVml each strip their opening condition and
 * the closing "<![endif]" and wrap what remains in <html><ele>…</ele></html>. ParseSpecialSign4Vml
 * then rewrites markup that XML cannot hold, and the result is loaded. Shapes become
 * HTMLImpPicEntity records in the reader's _picMap, span widths go to the reader, and custom
 * document properties are written into the workbook.
 */
using System;
using System.Text;
using Aspose.Cells.Xml;
using Aspose.Cells.Properties;
namespace Aspose.Cells.HTML
{
	internal class HtmlImpVmlHandler
	{
		internal HTMLImpHandler _impHandler;

		internal HTMLImpElementsReader _htmlEleReader;

		internal HtmlImpVmlHandler(HTMLImpHandler impHandler, HTMLImpElementsReader elementsReader)
		{
			_impHandler = impHandler;
			_htmlEleReader = elementsReader;
		}

		internal void ProcessMsoVml(String vml)
		{
			// The prefix length is only used to cut that many leading characters, so the input
			// must start with this exact 16-character marker.
			int LEN_IF_MSO = "[if !mso & vml]>".Length;
			String end = "<![endif]";
			// A block that does not end with the endif marker is ignored.
			if (vml.EndsWith(end))
			{
				String vml_removeTag = vml.Substring(LEN_IF_MSO, vml.Length - end.Length - LEN_IF_MSO);
				String vml_formated = Prepare4VML(vml_removeTag);
				XmlDocument xmldoc = PalXmlUtil.LoadXmlDocument(ParseSpecialSign4Vml(vml_formated), null, false);
				// DocumentElement is the <html> wrapper and its first child is <ele>. This holds
				// because Prepare4VML writes no whitespace between the two tags.
				XmlNode xmlNode = xmldoc.DocumentElement.FirstChild;
				ProcessXmlRoot(xmlNode);
			}
		}

		internal void ProcessVml(String vml)
		{
			// The marker here is 15 characters long, one shorter than the one in ProcessMsoVml.
			int LEN_IF_GTE = "[if gte vml 1]>".Length;
			String end = "<![endif]";
			if (vml.EndsWith(end))
			{
				String vml_removeTag = vml.Substring(LEN_IF_GTE, vml.Length - end.Length - LEN_IF_GTE);
				String vml_formated = Prepare4VML(vml_removeTag);
				XmlDocument xmldoc = PalXmlUtil.LoadXmlDocument(ParseSpecialSign4Vml(vml_formated), null, false);
				XmlNode xmlNode = xmldoc.DocumentElement.FirstChild;
				ProcessXmlRoot(xmlNode);
			}
		}

		private String Prepare4VML(String vmlStr)
		{
			StringBuilder sb = new StringBuilder();
			// The wrapper gives the fragment one root element, so VML with several sibling
			// elements can still be loaded as XML.
			String head = "<html>";
			return sb.Append(head).Append("<ele>").Append(vmlStr).Append("</ele></html>").ToString();
		}

		/// <summary>
		/// Walks only the direct element children of &lt;ele&gt;. Text nodes, shapetype and any
		/// other names, such as SkipEle, are passed over.
		/// </summary>
		private void ProcessXmlRoot(XmlNode xmlNode)
		{
			XmlNode child = xmlNode.FirstChild;
			while (child != null)
			{
				if (child.NodeType != XmlNodeType.Element)
				{
					child = child.NextSibling;
					continue;
				}
				XmlElement childele = (XmlElement)child;
				switch (child.LocalName)
				{
					case "span":
						String styleStr = childele.GetAttribute("style");
						// Each declaration is split on ':', and only a width value, converted to
						// pixels, is forwarded to the reader.
						String[] styles = styleStr.Split(';');
						String[] s;
						foreach (String style in styles)
						{
							s = style.Split(':');
							String prop_key = HTMLImpElementConverter.DelSapce(s[0]);
							switch (prop_key.ToLower())
							{
								case "width":
									_htmlEleReader.ProcessMsoVml((int)UnitHelper.Convert2Px(s[1]));
									break;
							}
						}
						break;
					case "shapetype":
						break;
					case "shape":
						string path = _impHandler.GetPath();
						HTMLImpPicEntity pic = new HTMLImpPicEntity();
						pic.Id = childele.GetAttribute("id");
						pic.PicDir = path;
						pic.InitStyle(childele.GetAttribute("style"), -100000);
						HTMLImpElementConverter.ProcessShapeTagChildNodes(childele, pic, path, _impHandler.StreamProvider);
						// Entries are keyed by id, so a later shape with the same id replaces an
						// earlier one.
						if (pic.Id != null)
							_htmlEleReader._picMap[pic.Id] = pic;
						break;
					case "CustomDocumentProperties":
						CustomDocumentPropertyCollection cdpc = _htmlEleReader.Worksheets.CustomDocumentProperties;
						HTMLImpElementConverter.InterpreteCustomProperties(child, cdpc);
						break;
				}
				child = child.NextSibling;
			}
		}

		/// <summary>
		/// "&lt;=" is escaped and &lt;br&gt; becomes a newline because neither is valid XML. The
		/// nested conditional markers become SkipEle open and close tags, which keeps the document
		/// well-formed.
		/// </summary>
		private String ParseSpecialSign4Vml(String strXml)
		{
			return strXml.Replace("<=", "&lt;=")
				.Replace("<br>", "\n")
				.Replace("<br/>", "\n")
				.Replace("<![if excel]>", "<SkipEle>")//add for skip other element
				.Replace("<![if gte mso 9]>", "<SkipEle>")
				.Replace("<![endif]>", "</SkipEle>");
		}
	}
}
