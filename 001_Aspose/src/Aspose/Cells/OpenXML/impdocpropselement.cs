/*
 * Reads the two document-property parts of a package into the workbook's built-in document
 * property collection: the extended properties under a Properties root and the core properties
 * under a coreProperties root. Each Read starts with the reader before the root and walks its
 * direct children one at a time. Known element names are mapped to properties, and everything else
 * is skipped, whole subtrees included. The readers fail differently: ImpDocPropsApp throws on a
 * wrong root, while ImpDocPropsCore returns quietly on a wrong root and swallows any exception
 * raised while reading, keeping whatever it had already set.
 */
using System;

using Aspose.Cells.Xml;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    class ImpDocPropsApp
    {
        /// <summary>
        /// Gives access to the workbook whose built-in properties are filled.
        /// </summary>
        private DataImpWhole _impData = null;

        internal ImpDocPropsApp(DataImpWhole impData)
        {
            _impData = impData;
        }

        /// <summary>
        /// The loop relies on every branch consuming the current element, through
        /// ReadStringElement, Skip or the helpers, so the reader always advances to the next
        /// sibling or to the root's end tag.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            DoPrepare(rdr);

            // An empty root returns before the heading-pairs flag is touched, so its earlier value
            // stays.
            if (rdr.IsEmptyElement) return;

            Properties.BuiltInDocumentPropertyCollection builtInDocummentProperties
                = _impData.Workbook.Worksheets.BuiltInDocumentProperties;

            // Reset first so the flag ends up true only when this part actually contains a
            // HeadingPairs element.
            builtInDocummentProperties._ExportingHeadingPairs = false;

            // Steps past the root start tag onto its first child.
            rdr.Read();
            while (rdr.NodeType != XmlNodeType.EndElement)
            {
                // Moves past whitespace and comments; reaching the root end tag ends the loop.
                rdr.MoveToContent();
                if (rdr.NodeType == XmlNodeType.EndElement) break;
                if (rdr.NodeType != XmlNodeType.Element)
                {
                    rdr.Skip();
                    continue;
                }

                switch (rdr.LocalName)
                {
                    case "Application":
                        builtInDocummentProperties.NameOfApplication = rdr.ReadStringElement();
                        break;
                    case "Manager":
                        builtInDocummentProperties.Manager = rdr.ReadStringElement();
                        break;
                    case "Company":
                        builtInDocummentProperties.Company = rdr.ReadStringElement();
                        break;
                    case "HyperlinkBase":
                        builtInDocummentProperties.HyperlinkBase = rdr.ReadStringElement();
                        break;
                    case "AppVersion":
                        builtInDocummentProperties.Version = rdr.ReadStringElement();
                        break;
                    // For each integer property, -1 signals an unparsable value and leaves the
                    // property unchanged, so a literal -1 in the file is ignored as well.
                    case "DocSecurity":
                        int val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.Security = val;
                        break;
                    case "Template":
                        builtInDocummentProperties.Template = rdr.ReadStringElement();
                        break;
                    case "Pages":
                        val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.Pages = val;
                        break;
                    case "Words":
                        val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.Words = val;
                        break;
                    case "Characters":
                        val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.Characters = val;
                        break;
                    case "Lines":
                        val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.Lines = val;
                        break;
                    case "Paragraphs":
                        val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.Paragraphs = val;
                        break;
                    case "TotalTime":
                        val = ReadIntValueAndSkip(rdr);
                        // Divided by 60.0, so a stored 90 becomes 1.5.
                        if (val != -1)
                            builtInDocummentProperties.TotalEditingTime = val / 60.0;
                        break;
                    case "CharactersWithSpaces":
                        val = ReadIntValueAndSkip(rdr);
                        if (val != -1)
                            builtInDocummentProperties.CharactersWithSpaces = val;
                        break;
                    case "ScaleCrop":
						builtInDocummentProperties.ScaleCrop = ReadBooleanValueAndSkip(rdr);
                        break;
                    case "LinksUpToDate":
						builtInDocummentProperties.LinksUpToDate = ReadBooleanValueAndSkip(rdr);
                        break;
                    // Only the presence of HeadingPairs is recorded; its content is skipped.
                    case "HeadingPairs":
                        builtInDocummentProperties._ExportingHeadingPairs = true;
                        rdr.Skip();
                        break;
                    case "SharedDoc":
						builtInDocummentProperties.SharedDoc = ReadBooleanValueAndSkip(rdr);
                        break;
                    case "HyperlinksChanged":
                        builtInDocummentProperties.HyperlinksChanged = ReadBooleanValueAndSkip(rdr);
                        break;
                    // Unknown elements are skipped with their whole subtree.
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns -1 both when ParseInt throws and when the text itself is -1; callers treat -1 as
        /// no value.
        /// </summary>
        [JavaThrows(true)]
        private int ReadIntValueAndSkip(XmlTextReader rdr)
        {
            int val = -1;
            string strVal = rdr.ReadStringElement();
            try
            {
                val = OpenXMLUtil.ParseInt(strVal);
            }
            catch
            {
                val = -1;
            }
            return val;
        }
        private bool ReadBooleanValueAndSkip(XmlTextReader rdr)
        {
            string strVal = rdr.ReadStringElement();
            return OpenXMLUtil.GetBooleanValue(strVal, true);
        }

        /// <summary>
        /// A root other than Properties makes the whole part invalid and stops the import with an
        /// exception.
        /// </summary>
        private void DoPrepare(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            if (rdr.NodeType != XmlNodeType.Element || rdr.LocalName != "Properties")
            {
                throw new CellsException(ExceptionType.InvalidData, "DocPropsApp root element eror");
            }
        }
    }

    class ImpDocPropsCore
    {
        /// <summary>
        /// Gives access to the workbook whose built-in properties are filled.
        /// </summary>
        private DataImpWhole _impData = null;

        internal ImpDocPropsCore(DataImpWhole impData)
        {
            _impData = impData;
        }

        /// <summary>
        /// Unlike ImpDocPropsApp, a wrong root is ignored rather than reported.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            if (!DoPrepare(rdr)) return;
            if (rdr.IsEmptyElement) return;

            Properties.BuiltInDocumentPropertyCollection builtInDocummentProperties = _impData.Workbook.Worksheets.BuiltInDocumentProperties;

            rdr.Read();
            // Any exception inside the loop, such as a failed date parse, ends reading silently;
            // properties set before it keep their values and the remaining elements are not read.
            try
            {
                while (rdr.NodeType != XmlNodeType.EndElement)
                {
                    rdr.MoveToContent();
                    if (rdr.NodeType == XmlNodeType.EndElement) break;
                    if (rdr.NodeType != XmlNodeType.Element)
                    {
                        rdr.Skip();
                        continue;
                    }

                    if (rdr.LocalName == "title")
                    {
                        builtInDocummentProperties.Title = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "creator")
                    {
                        builtInDocummentProperties.Author = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "subject")
                    {
                        builtInDocummentProperties.Subject = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "description")
                    {
                        // Decoding of escaped characters is turned on only while the description
                        // is read, then the previous setting is restored.
                        bool b = rdr.IsDecodedMSChar;
                        rdr.IsDecodedMSChar = true;
                        builtInDocummentProperties.Comments = rdr.ReadStringElement();
                        rdr.IsDecodedMSChar = b;
                    }
                    else if (rdr.LocalName == "lastModifiedBy")
                    {
                        builtInDocummentProperties.LastSavedBy = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "keywords")
                    {
                        builtInDocummentProperties.Keywords = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "category")
                    {
                        builtInDocummentProperties.Category = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "version")
                    {
                        builtInDocummentProperties.DocumentVersion = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "contentType")
                    {
                        builtInDocummentProperties.ContentType = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "contentStatus")
                    {
                        builtInDocummentProperties.ContentStatus = rdr.ReadStringElement();
                    }
                    else if (rdr.LocalName == "revision")
                    {
                        string rev = rdr.ReadStringElement();
                        // An empty revision leaves the existing revision number in place.
                        if (!string.IsNullOrEmpty(rev))
                        {
                            builtInDocummentProperties.InnerRevisionNumber = rev;
                        }
                    }
                    else if (rdr.LocalName == "lastPrinted")
                    {
                        string t = rdr.ReadStringElement();
                        // Empty date text leaves the stored date unchanged; non-empty text is
                        // parsed as UTC.
                        if (t.Length > 0)
                        {
                            builtInDocummentProperties.LastPrintedUniversalTime = PalDateTimeUtil.ParseUTC(t);
                        }
                    }
                    else if (rdr.LocalName == "created")
                    {
                        string t = rdr.ReadStringElement();
                        if (t.Length > 0)
                        {
                            builtInDocummentProperties.CreatedUniversalTime = PalDateTimeUtil.ParseUTC(t);
                        }
                    }
                    else if (rdr.LocalName == "modified")
                    {
                        string t = rdr.ReadStringElement();
                        if (t.Length > 0)
                        {
                            builtInDocummentProperties.LastSavedUniversalTime = PalDateTimeUtil.ParseUTC(t);
                        }
                    }
                    else if (rdr.LocalName == "language")
                    {
                        // Assigned even when empty, so an empty language element clears any
                        // earlier value.
                        string t = rdr.ReadStringElement();
                        builtInDocummentProperties.Language = t;
                    }
                    else
                    {
                        rdr.Skip();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Positions the reader on the root and reports whether it is coreProperties; false makes
        /// Read return without changing anything.
        /// </summary>
        private bool DoPrepare(XmlTextReader rdr)
        {
            rdr.MoveToContent();
            if (rdr.NodeType != XmlNodeType.Element || rdr.LocalName != "coreProperties")
            {
                return false;
            }
            else return true;
        }
    }
}
