/*
 * Parses an NCX table of contents from a zip entry into an NcxDocument, keeping the docTitle text
 * and the tree of navPoint elements under navMap. Read handles the top level and passes each
 * navPoint to ReadNavPoint. ReadNavPoint calls itself for nested points, so the result follows the
 * XML nesting. A missing entry or a self-closing root yields null, and the reader is closed in
 * finally, including when parsing throws.
 */
using System.Collections.Generic;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;

namespace Aspose.Cells.EPUB
{
    internal class NcxReader
    {
        public static NcxDocument Read(ZipFile zipFile, string ncxPath)
        {
			XmlTextReader xtr = PalXmlStreamUtil.CreateXmlReader(zipFile, ncxPath, true);
			if (xtr == null)
				return null;
			try
			{

			xtr.MoveToContent();
			if (xtr.IsEmptyElement)
			{
				xtr.Skip(); // <element .../>
				return null;
			}

            NcxDocument doc = new NcxDocument();
			// Moving past the root start tag makes the loop walk the root's children, such as
			// docTitle and navMap.
			xtr.Read(); // <element ...>

            while (PalXmlUtil.MoveToNextElement(xtr))
            {
                switch (xtr.LocalName)
                {
                    case "docTitle":
					    xtr.Read(); // <docTitle>
                        while (PalXmlUtil.MoveToNextElement(xtr))
                        {
                            switch (xtr.LocalName)
                            {
                                case "text":
                                    // If docTitle holds several text elements, the last one read
                                    // wins.
                                    doc.DocTitle = xtr.ReadStringElement();
                                    break;
                                default:
                                    xtr.Skip();
                                    break;
                            }
                        }
                        break;
                    case "navMap":
                        xtr.Read(); // <navMap>
                        NcxNapMap map = new NcxNapMap();
                        // A second navMap element would replace the first one.
                        doc.NavMap = map;
                        while (PalXmlUtil.MoveToNextElement(xtr))
                        {
                            switch (xtr.LocalName)
                            {
                                case "navPoint":
                                    ReadNavPoint(xtr, map.NavPoints);
                                    break;
                                default:
                                    xtr.Skip();
                                    break;
                            }
                        }
                        break;
                    default:
                        xtr.Skip();
                        break;
                }
            }
            return doc;
			}
			finally
			{
				xtr.Close();
			}
        }

        /// <summary>
        /// Builds one NcxNavPoint from the reader positioned on a navPoint start tag and appends it
        /// to navPoints only after all its children are read. For a navPoint a that holds a
        /// navPoint b, b goes into a.NavPoints first, then a goes into the caller's list, so
        /// siblings stay in document order.
        /// </summary>
        private static void ReadNavPoint(XmlTextReader rdr, List<NcxNavPoint> navPoints)
        {
            NcxNavPoint np = new NcxNavPoint();
            // Attributes are read before Read moves the reader off the start tag, where they are
            // no longer available.
            np.Id = rdr.GetAttribute("id");

            string playOrder = rdr.GetAttribute("playOrder");
            if (!string.IsNullOrEmpty(playOrder))
            {
                // int.Parse throws on a non-numeric value, which ends the whole read. A missing or
                // empty attribute leaves PlayOrder at its default.
                np.PlayOrder = int.Parse(playOrder);
            }


            rdr.Read(); //<navPoint ...>
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "navLabel":
                        rdr.Read(); //navLabel
                        while (PalXmlUtil.MoveToNextElement(rdr))
                        {
                            switch (rdr.LocalName)
                            {
                                case "text":
                                    np.NavLabelText = rdr.ReadStringElement();
                                    break;
                                default:
                                    rdr.Skip();
                                    break;
                            }
                        }
                        break;
                    case "content":
                        // Only the src attribute of content is used, and the element itself is
                        // skipped.
                        np.ContentSrc = rdr.GetAttribute("src");
                        rdr.Skip();
                        break;
                    case "navPoint":
                        ReadNavPoint(rdr, np.NavPoints);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }

            navPoints.Add(np);
        }

    }
}
