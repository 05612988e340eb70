/*
 * Reads the EPUB container file META-INF/container.xml from the zip and returns the full-path and
 * media-type of each rootfile in the first rootfiles element. It returns null when the entry, its
 * content or a rootfiles element is missing.
 */
using Aspose.Cells;
using Aspose.Cells.Zip;
using Aspose.Cells.Xml;

namespace Aspose.Cells.EPUB
{
    internal class OcfReader
    {
        public static OcfDocument Read(ZipFile zipFile)
        {
			XmlTextReader xtr =PalXmlStreamUtil.CreateXmlReader(zipFile, "META-INF/container.xml", true);
			if (xtr == null)
				return null;

			xtr.MoveToContent();
			if (xtr.IsEmptyElement)
			{
				xtr.Skip(); // <element .../>
				xtr.Close();
				return null;
			}

			xtr.Read(); // <element ...>

            while (PalXmlUtil.MoveToNextElement(xtr))
            {
                if (xtr.LocalName == "rootfiles") // rootfiles
                {
                    xtr.Read(); // <rootfiles>

                    OcfDocument doc = new OcfDocument();
                    while (PalXmlUtil.MoveToNextElement(xtr))
					{
						if (xtr.LocalName == "rootfile") // rootfile
						{
							OcfRootFile rootFile = new OcfRootFile();
							rootFile.FullPath = xtr.GetAttribute("full-path");
							rootFile.MediaType = xtr.GetAttribute("media-type");

							doc.RootFiles.Add(rootFile);
							xtr.Skip();
						}
					}
					// There is no finally block here, so the reader is closed by hand before each
					// return.
					xtr.Close();
					return doc;
                } 
			}
			xtr.Close();
            return null;
        }

	}
}
