/*
 * Parses an EPUB navigation document stored in a zip archive into an EpubNavDocument by walking
 * the html element's head and body children with a forward-only XmlTextReader. The head supplies a
 * title and the charset of each meta element. Each nav element in the body only adds an empty
 * EpubNavNav, because its content is skipped. A missing entry or a self-closing root gives null,
 * and once the try block is entered the reader is closed in finally on every path.
 */
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;

namespace Aspose.Cells.EPUB
{
    internal class NavReader
    {
        public static EpubNavDocument Read(ZipFile zipFile, string navPath)
        {
			// When the factory returns null there is no reader to close, so the method returns
			// before entering the try block.
			XmlTextReader xtr = PalXmlStreamUtil.CreateXmlReader(zipFile, navPath, true);
			if (xtr == null)
				return null;

			try
			{
			xtr.MoveToContent();
			// A self-closing root has no children to read, so no document is built.
			if (xtr.IsEmptyElement)
			{
				xtr.Skip(); // <element .../>
				return null;
			}
			EpubNavDocument doc = new EpubNavDocument();
            // The root start tag is not read past before this loop, so the first element seen is
            // the root itself, which is expected to be html.
            while (PalXmlUtil.MoveToNextElement(xtr))
            {
                if (xtr.LocalName == "html") // html
                {
                    xtr.Read(); // html
                    while (PalXmlUtil.MoveToNextElement(xtr))
                    {
                        if (xtr.LocalName == "head") // head
                        {
                            xtr.Read(); // head
                            EpubNavHead head = new EpubNavHead();
                            // Each head element replaces the previous one, so when there are two
                            // heads only the last is kept.
                            doc.Head = head;
                            while (PalXmlUtil.MoveToNextElement(xtr))
                            {
                                switch (xtr.LocalName)
                                {
                                    case "title":
                                        // The title text is taken before Skip moves the reader
                                        // past the closing tag.
                                        head.Title = xtr.GetStringValue();
                                        xtr.Skip(); // </title>
                                        break;
                                    case "meta":
                                        EpubNavMeta m = new EpubNavMeta();
                                        head.Metas.Add(m);
                                        // Only the charset attribute is kept, and a meta element
                                        // without it stores null.
                                        m.Charset = xtr.GetAttribute("charset");
                                        xtr.Skip(); // <meta/> or <meta></meta>
                                        break;
                                    default:
                                        xtr.Skip();
                                        break;
                                }//switch -> xtr.LocalName
                            }//while
                        }//if -> xtr.LocalName=="head"
                        else if (xtr.LocalName == "body")
                        {
                            xtr.Read();//body
                            while (PalXmlUtil.MoveToNextElement(xtr))
                            {
                                switch (xtr.LocalName)
                                {
                                    case "nav":
                                        EpubNavNav n = new EpubNavNav();
                                        doc.Navs.Add(n);
                                        // The nav's children, such as its lists and links, are
                                        // skipped, so each nav only records its place in doc.Navs.
                                        xtr.Skip();
                                        break;
                                    default:
                                        xtr.Skip();
                                        break;
                                }//switch -> xtr.LocalName
                            }
                        }//if -> xtr.LocalName=="body"
                    }//while->isElement
                }
                xtr.Skip();
            }

			return doc;
			}
			finally
			{
				xtr.Close();
			}
        }
    }
}
