/*
 * Writes a DocProps object's document settings through an XmlStreamWriter, one element per
 * setting, with each element name taken from a StringTable.GetString2 lookup. WriteAll calls the
 * seven single-setting writers in a fixed order. Output format and preview scope go out as formula
 * elements carrying both their Ufe and their value as an int. The four flags go out as boolean
 * elements, and the language ID goes out last as a string element.
 */
namespace Aspose.Diagram
{
    /// <summary>
    /// The constructor stores both references without checking them, so a null props or writer
    /// shows up only when a write method dereferences it.
    /// </summary>
    internal sealed class DocPropsWriter
    {
        private DocProps docProps;

        private XmlStreamWriter writer;

        internal DocPropsWriter (DocProps props , XmlStreamWriter xmlWriter)
        {
            docProps = props;
            writer = xmlWriter;
        }

        /// <summary>
        /// The element order in the output is exactly the order of these calls, so reordering them
        /// reorders the XML.
        /// </summary>
        internal void WriteAll ()
        {
            WriteOutputFormat ();
            WriteLockPreview ();
            WriteAddMarkup ();
            WriteViewMarkup ();
            WritePreviewQuality ();
            WritePreviewScope ();
            WriteLanguage ();
        }

        internal void WriteOutputFormat ()
        {
            // The enum-like value is cast to int, so the element carries the numeric value next to
            // its Ufe rather than a name.
            writer.WriteFormulaElement (StringTable.GetString2 (-231439216) , docProps.OutputFormat.Ufe , (int)docProps.OutputFormat.Value);
        }

        internal void WriteLockPreview ()
        {
            writer.WriteBoolValueElement (StringTable.GetString2 (-231439517) , docProps.LockPreview);
        }

        internal void WriteAddMarkup ()
        {
            writer.WriteBoolValueElement (StringTable.GetString2 (-231439539) , docProps.AddMarkup);
        }

        internal void WriteViewMarkup ()
        {
            writer.WriteBoolValueElement (StringTable.GetString2 (-231439523) , docProps.ViewMarkup);
        }

        internal void WritePreviewQuality ()
        {
            writer.WriteBoolValueElement (StringTable.GetString2 (-231439570) , docProps.PreviewQuality);
        }

        internal void WritePreviewScope ()
        {
            writer.WriteFormulaElement (StringTable.GetString2 (-231439557) , docProps.PreviewScope.Ufe , (int)docProps.PreviewScope.Value);
        }

        internal void WriteLanguage ()
        {
            // The raw DocLangID value passes through ValueChecks.xcx, and whatever string that
            // returns is written as the element text.
            writer.WriteStringElement (StringTable.GetString2 (-231437296) , ValueChecks.xcx (docProps.DocLangID.Value));
        }
    }
}
