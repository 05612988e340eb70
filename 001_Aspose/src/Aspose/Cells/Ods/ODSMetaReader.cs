/*
 * Reads the metadata part of an OpenDocument spreadsheet and copies it into the workbook's
 * document properties. The constructor fetches the workbook's custom and built-in property
 * collections once, so the workbook and its worksheet collection must already exist. Read walks
 * the children of the root element and hands each meta element to ReadOfficeMeta, skipping every
 * other element. ReadOfficeMeta maps the known child elements onto built-in properties and turns
 * user-defined entries into typed custom properties. Both methods advance the same XmlTextReader
 * and store it in a shared field.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Properties;
using Aspose.Cells.Xml;

namespace Aspose.Cells.Ods
{
    internal class ODSMetaReader
    {
        /// <summary>
        /// Kept so that time-typed custom properties can read the workbook's 1904 date setting
        /// while parsing.
        /// </summary>
        [CXXRawPointerMember]
        private ODSDataImpWorkbook dataImpWorkbook;

        [CXXRawPointerMember]
        private WorksheetCollection worksheets;

        /// <summary>
        /// Holds the reader most recently passed to Read or ReadOfficeMeta; both methods themselves
        /// work through their parameter.
        /// </summary>
        [CXXRawPointerMember]
        private XmlTextReader rdr;

        [CXXRawPointerMember]
        private CustomDocumentPropertyCollection _propCustomed;

        [CXXRawPointerMember]
        private BuiltInDocumentPropertyCollection _propBuiltIn;

        /// <summary>
        /// Properties parsed later are added straight into the collections looked up here.
        /// </summary>
        internal ODSMetaReader(ODSDataImpWorkbook dataImpWorkbook)
        {
            this.dataImpWorkbook = dataImpWorkbook;
            worksheets = dataImpWorkbook.Workbook.Worksheets;
            _propCustomed = worksheets.CustomDocumentProperties;
            _propBuiltIn = worksheets.BuiltInDocumentProperties;
        }

        /// <summary>
        /// Expects rdr to be on the root of the meta document; an empty root is skipped and adds
        /// nothing.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            this.rdr = rdr;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // MoveToContent moves past any declaration or whitespace to the root element, and Read
            // then steps inside it so the loop sees its children.
            rdr.MoveToContent();
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // The local name is lowercased, so the match ignores case and any namespace
                // prefix; elements other than meta are skipped whole.
                switch (rdr.LocalName.ToLower())
                {
                    case "meta":
                        ReadOfficeMeta(rdr);
                        break;
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Expects rdr on a meta element; each child either sets a property or is skipped.
        /// </summary>
        internal void ReadOfficeMeta(XmlTextReader rdr)
        {
            this.rdr = rdr;
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // Steps inside the meta element so the loop visits its children rather than the
            // element itself.
            rdr.Read();
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                string localName = rdr.LocalName;
                switch (localName.ToLower())
                {
                    case "user-defined":
                        {
                            // Both attributes are read before ReadStringElement, because reading
                            // the text moves the reader off the start tag.
                            string propertyName = rdr.GetAttribute("name", null);
                            string valueType = rdr.GetAttribute("value-type", null);
                            string valueText = rdr.ReadStringElement();
                            // An empty or missing value adds no property, whatever its declared
                            // type.
                            if (string.IsNullOrEmpty(valueText))
                            {
                                break;
                            }
                            // With no value-type attribute, the text is stored as a string
                            // property.
                            if (valueType == null)
                            {
                                _propCustomed.Add(propertyName, valueText);
                            }
                            else if (valueType == "float")
                            {
                                double value = OpenXMLUtil.ParseDouble(valueText);
                                _propCustomed.Add(propertyName, value);
                            }
                            else if (valueType == "date")
                            {
                                System.DateTime dateValue = ODSHelper.ParseDate(valueText);
                                _propCustomed.Add(propertyName, dateValue);
                            }
                            else if (valueType == "time")
                            {
                                // The time text is converted to a serial number, then to a
                                // DateTime that honours the workbook's 1904 date setting; if
                                // either step throws, the property is left out and reading carries
                                // on.
                                try
                                {
                                    double timeValue = ODSHelper.ConvertTimeStringValue(valueText);
                                    System.DateTime dateTimeFromDouble = CellsHelper.GetDateTimeFromDouble(timeValue, dataImpWorkbook.Workbook.Settings.Date1904);
                                    _propCustomed.Add(propertyName, dateTimeFromDouble);
                                }
                                catch
                                {
                                }
                            }
                            else if (valueType == "boolean")
                            {
                                // Only the exact lowercase text "true" gives true; "TRUE", "1" or
                                // "yes" all give false.
                                _propCustomed.Add(propertyName, "true" == valueText);
                            }
                            else
                            {
                                // Any other declared type keeps the raw text as a string.
                                _propCustomed.Add(propertyName, valueText);
                            }
                            break;
                        }
                    case "creator":
                        {
                            // The creator element fills LastSavedBy, while initial-creator below
                            // fills Author.
                            string lastSavedBy = rdr.ReadStringElement();
                            _propBuiltIn.LastSavedBy = lastSavedBy;
                            break;
                        }
                    case "initial-creator":
                        {
                            string author = rdr.ReadStringElement();
                            _propBuiltIn.Author = author;
                            break;
                        }
                    case "subject":
                        {
                            string subject = rdr.ReadStringElement();
                            _propBuiltIn.Subject = subject;
                            break;
                        }
                    case "keyword":
                        {
                            string keywords = rdr.ReadStringElement();
                            _propBuiltIn.Keywords = keywords;
                            break;
                        }
                    case "title":
                        {
                            string title = rdr.ReadStringElement();
                            _propBuiltIn.Title = title;
                            break;
                        }
                    case "description":
                        {
                            string comments = rdr.ReadStringElement();
                            _propBuiltIn.Comments = comments;
                            break;
                        }
                    case "creation-date":
                        {
                            string creationDate = rdr.ReadStringElement();
                            // An empty creation date leaves CreatedUniversalTime unchanged;
                            // otherwise the text is parsed as a UTC time.
                            if (!string.IsNullOrEmpty(creationDate))
                            {
                                _propBuiltIn.CreatedUniversalTime = PalDateTimeUtil.ParseUTC(creationDate);
                            }
                            break;
                        }
                    case "date":
                        {
                            string lastSavedDate = rdr.ReadStringElement();
                            if (!string.IsNullOrEmpty(lastSavedDate))
                            {
                                // A last-saved date that fails to parse leaves
                                // LastSavedUniversalTime unchanged and is only reported through
                                // the debug log when debugging is enabled.
                                try
                                {
                                    _propBuiltIn.LastSavedUniversalTime = PalDateTimeUtil.ParseUTC(lastSavedDate);
                                }
                                catch
                                {
                                    if (PalDebugUtil.DebugEnabled())
                                    {
                                        PalDebugUtil.Debug("Cannot parse date value: " + lastSavedDate);
                                    }
                                }
                            }
                            break;
                        }
                    case "print-date":
                        {
                            string lastPrintedUniversalTime = rdr.ReadStringElement();
                            if (!string.IsNullOrEmpty(lastPrintedUniversalTime))
                            {
                                // Handled like the date element above: unparsable text keeps the
                                // previous LastPrintedUniversalTime.
                                try
                                {
                                    _propBuiltIn.LastPrintedUniversalTime = PalDateTimeUtil.ParseUTC(lastPrintedUniversalTime);
                                }
                                catch
                                {
                                    if (PalDebugUtil.DebugEnabled())
                                    {
                                        PalDebugUtil.Debug("Cannot parse date value: " + lastPrintedUniversalTime);
                                    }
                                }
                            }
                            break;
                        }
                    case "generator":
                        {
                            string nameOfApplication = rdr.ReadStringElement();
                            _propBuiltIn.NameOfApplication = nameOfApplication;
                            break;
                        }
                    // These two have no built-in property here, so they become custom string
                    // properties named by the element's original-case local name; for example
                    // editing-cycles with text 3 adds a property editing-cycles with value "3".
                    case "editing-duration":
                    case "editing-cycles":
                        {
                            string stringElement = rdr.ReadStringElement();
                            _propCustomed.Add(localName, stringElement);
                            break;
                        }
                    default:
                        // Unrecognised metadata elements are skipped together with their content,
                        // so the loop resumes at the next sibling.
                        rdr.Skip();
                        break;
                }
            }
        }
    }
}
