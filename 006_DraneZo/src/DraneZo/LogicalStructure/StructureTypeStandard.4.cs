using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Specific types of structural elements
    /// </summary>
    public sealed class StructureTypeStandard
    {
        /// <summary>
        /// Each standard type exists as one instance registered by its tag. The == comparisons in
        /// CanContainChild therefore compare references, and they hold because no second instance
        /// of a type can be made.
        /// </summary>
        private readonly StructureTypeCategory category;
        private readonly string tag;
        /// <summary>
        /// Represents a delegate that returns the corresponding logical structure element by tag
        /// </summary>
        internal delegate Element ElementBuilder(DocumentContext context, PdfObject pdfObject);
        /// <summary>
        /// Set only by the constructor. CreateElement throws when it is null.
        /// </summary>
        private ElementBuilder factory;

        /// <summary>
        /// Stores the structure types by their names
        /// </summary>
        private static readonly Dictionary<string, StructureTypeStandard> standards = new Dictionary<string, StructureTypeStandard>();

        /// <summary>
        /// Registers the new type by tag in the shared map. The map is declared above the public
        /// instances and static initializers run in text order, so the map exists before the first
        /// type is built. A repeated tag replaces the earlier entry.
        /// </summary>
        private StructureTypeStandard(StructureTypeCategory category, string tag, ElementBuilder factory)
        {
            this.category = category;
            this.tag = tag;
            this.factory = factory;

            standards[this.tag] = this;
        }

        /// <summary>
        /// The root element of a structure tree.
        /// </summary>
        public static readonly StructureTypeStandard Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Document", MarkedContentFactory.CreateDocument);
        /// <summary>
        /// A major subdivision of a document such as a chapter.
        /// </summary>
        public static readonly StructureTypeStandard Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Part", MarkedContentFactory.CreatePart);
        /// <summary>
        /// A relatively self-contained body of text or diagrammatic material such as an article in a magazine or journal.
        /// </summary>
        public static readonly StructureTypeStandard Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Art", MarkedContentFactory.CreateArt);
        /// <summary>
        /// A container for grouping related content elements.
        /// </summary>
        public static readonly StructureTypeStandard Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Sect", MarkedContentFactory.CreateSect);
        /// <summary>
        /// A generic block-level element or group of elements.
        /// </summary>
        public static readonly StructureTypeStandard Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Div", MarkedContentFactory.CreateDiv);
        /// <summary>
        /// A quotation graphically set off from the surrounding text.
        /// </summary>
        public static readonly StructureTypeStandard BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "BlockQuote", MarkedContentFactory.CreateBlockQuote);
        /// <summary>
        /// A brief portion of text describing a table, figure, or form field.
        /// </summary>
        public static readonly StructureTypeStandard Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Caption", MarkedContentFactory.CreateCaption);
        /// <summary>
        /// A list made up of table of contents item (TOCI) entries and. optionally, other TOC elements.
        /// </summary>
        public static readonly StructureTypeStandard TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "TOC", MarkedContentFactory.CreateTOC);
        /// <summary>
        /// An individual member of a table of contents (represented by a TOC element).
        /// </summary>
        public static readonly StructureTypeStandard TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "TOCI", MarkedContentFactory.CreateTOCI);
        /// <summary>
        /// A list of the names and associated page numbers for each significant topic that appears in the document. The entries in the index should be listed alphabetically; however, this is not enforced.
        /// </summary>
        public static readonly StructureTypeStandard Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Index", MarkedContentFactory.CreateIndex);
        /// <summary>
        /// Container for marked content.
        /// </summary>
        public static readonly StructureTypeStandard NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "NonStruct", MarkedContentFactory.CreateNonStruct);
        /// <summary>
        /// Grouping element containing content items that do not belong to the structure tree.
        /// </summary>
        public static readonly StructureTypeStandard Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Private", MarkedContentFactory.CreatePrivate);
        /// <summary>
        /// A paragraph.
        /// </summary>
        public static readonly StructureTypeStandard P = new StructureTypeStandard(StructureTypeCategory.BLSEs, "P", MarkedContentFactory.CreateP);
        /// <summary>
        /// A generic heading at unspecified level.
        /// </summary>
        public static readonly StructureTypeStandard H = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H", MarkedContentFactory.CreateH);
        /// <summary>
        /// A heading at the tops of a subdivision of the document.
        /// </summary>
        public static readonly StructureTypeStandard H1 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H1", MarkedContentFactory.CreateH1);
        /// <summary>
        /// A heading which is subordinate to an H1 heading.
        /// </summary>
        public static readonly StructureTypeStandard H2 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H2", MarkedContentFactory.CreateH2);
        /// <summary>
        /// A heading which is subordinate to an H2 heading.
        /// </summary>
        public static readonly StructureTypeStandard H3 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H3", MarkedContentFactory.CreateH3);
        /// <summary>
        /// A heading which is subordinate to an H3 heading.
        /// </summary>
        public static readonly StructureTypeStandard H4 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H4", MarkedContentFactory.CreateH4);
        /// <summary>
        /// A heading which is subordinate to an H4 heading.
        /// </summary>
        public static readonly StructureTypeStandard H5 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H5", MarkedContentFactory.CreateH5);
        /// <summary>
        /// A heading which is subordinate to an H5 heading.
        /// </summary>
        public static readonly StructureTypeStandard H6 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H6", MarkedContentFactory.CreateH6);
        /// <summary>
        /// A list, in which list items are organized into one or more groups.
        /// </summary>
        public static readonly StructureTypeStandard L = new StructureTypeStandard(StructureTypeCategory.BLSEs, "L", MarkedContentFactory.CreateL);
        /// <summary>
        /// An individual member of a list.
        /// </summary>
        public static readonly StructureTypeStandard LI = new StructureTypeStandard(StructureTypeCategory.BLSEs, "LI", MarkedContentFactory.CreateLI);
        /// <summary>
        /// A label for a list item.
        /// </summary>
        public static readonly StructureTypeStandard Lbl = new StructureTypeStandard(StructureTypeCategory.BLSEs, "Lbl", MarkedContentFactory.CreateLbl);
        /// <summary>
        /// The descriptive content of the LI element.
        /// </summary>
        public static readonly StructureTypeStandard LBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, "LBody", MarkedContentFactory.CreateLBody);
        /// <summary>
        /// A two-dimensional arrangement of data consisting of table rows. If a Table element contains TR elements, it cannot contain any THead, TBody or TFoot elements, and vice versa. A TD or TH element cannot appear as a direct child of a Table element.
        /// </summary>
        public static readonly StructureTypeStandard Table = new StructureTypeStandard(StructureTypeCategory.BLSEs, "Table", MarkedContentFactory.CreateTable);
        /// <summary>
        /// A table header row group, that identifies the header rows in a row group of a table.
        /// </summary>
        public static readonly StructureTypeStandard THead = new StructureTypeStandard(StructureTypeCategory.BLSEs, "THead", MarkedContentFactory.CreateTHead);
        /// <summary>
        /// A table body row group, that identifies the body rows in a row group of a table.
        /// </summary>
        public static readonly StructureTypeStandard TBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TBody", MarkedContentFactory.CreateTBody);
        /// <summary>
        /// A table footer row group, that identifies the footer rows in a row group of a table.
        /// </summary>
        public static readonly StructureTypeStandard TFoot = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TFoot", MarkedContentFactory.CreateTFoot);
        /// <summary>
        /// A row of cells in a table.
        /// </summary>
        public static readonly StructureTypeStandard TR = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TR", MarkedContentFactory.CreateTR);
        /// <summary>
        /// A table header cell.
        /// </summary>
        public static readonly StructureTypeStandard TH = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TH", MarkedContentFactory.CreateTH);
        /// <summary>
        /// A table data cell.
        /// </summary>
        public static readonly StructureTypeStandard TD = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TD", MarkedContentFactory.CreateTD);
        /// <summary>
        /// A generic inline portion of text having no inherent properties. 
        /// </summary>
        public static readonly StructureTypeStandard Span = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Span", MarkedContentFactory.CreateSpan);
        /// <summary>
        /// An inline quotation.
        /// </summary>
        public static readonly StructureTypeStandard Quote = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Quote", MarkedContentFactory.CreateQuote);
        /// <summary>
        /// A note, such as a footnote or endnote.
        /// </summary>
        public static readonly StructureTypeStandard Note = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Note", MarkedContentFactory.CreateNote);
        /// <summary>
        /// A citation to content elsewhere in the document.
        /// </summary>
        public static readonly StructureTypeStandard Reference = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Reference", MarkedContentFactory.CreateReference);
        /// <summary>
        /// A bibliography entry.
        /// </summary>
        public static readonly StructureTypeStandard BibEntry = new StructureTypeStandard(StructureTypeCategory.ILSEs, "BibEntry", MarkedContentFactory.CreateBibEntry);
        /// <summary>
        /// A fragment of computer program text.
        /// </summary>
        public static readonly StructureTypeStandard Code = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Code", MarkedContentFactory.CreateCode);
        /// <summary>
        /// A link.
        /// </summary>
        public static readonly StructureTypeStandard Link = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Link", MarkedContentFactory.CreateLink);
        /// <summary>
        /// An association between content items and a PDF annotation or an annotation XObject.
        /// </summary>
        public static readonly StructureTypeStandard Annot = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Annot", MarkedContentFactory.CreateAnnot);
        /// <summary>
        /// Fundamental element of the ruby annotation.
        /// </summary>
        public static readonly StructureTypeStandard Ruby = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Ruby", MarkedContentFactory.CreateRuby);
        /// <summary>
        /// Element is a base of the ruby annotation containing a RT element.
        /// </summary>
        public static readonly StructureTypeStandard RB = new StructureTypeStandard(StructureTypeCategory.ILSEs, "RB", MarkedContentFactory.CreateRB);
        /// <summary>
        /// A container for a ruby annotation text.
        /// </summary>
        public static readonly StructureTypeStandard RT = new StructureTypeStandard(StructureTypeCategory.ILSEs, "RT", MarkedContentFactory.CreateRT);
        /// <summary>
        /// An element used to specify alternative punctuation to be used before and after any Rt elements in an annotated text element.
        /// </summary>
        public static readonly StructureTypeStandard RP = new StructureTypeStandard(StructureTypeCategory.ILSEs, "RP", MarkedContentFactory.CreateRP);
        /// <summary>
        /// A fundamental element of the warichu annotation.
        /// </summary>
        public static readonly StructureTypeStandard Warichu = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Warichu", MarkedContentFactory.CreateWarichu);
        /// <summary>
        /// An element used for containing text of the warichu annotation. It is always a child of a Warichu element.
        /// </summary>
        public static readonly StructureTypeStandard WT = new StructureTypeStandard(StructureTypeCategory.ILSEs, "WT", MarkedContentFactory.CreateWT);
        /// <summary>
        /// An element used for containing parentheses of the warichu annotation. It is always a child of a Warichu element.
        /// </summary>
        public static readonly StructureTypeStandard WP = new StructureTypeStandard(StructureTypeCategory.ILSEs, "WP", MarkedContentFactory.CreateWP);
        /// <summary>
        /// An item of graphical content.
        /// </summary>
        public static readonly StructureTypeStandard Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Figure", MarkedContentFactory.CreateFigure);
        /// <summary>
        /// A mathematical formula.
        /// </summary>
        public static readonly StructureTypeStandard Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Formula", MarkedContentFactory.CreateFormula);
        /// <summary>
        /// An element form.
        /// </summary>
        public static readonly StructureTypeStandard Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Form", MarkedContentFactory.CreateForm);
        /// <summary>
        /// Element tag
        /// </summary>
        public string Tag { get { return this.tag; } }
        /// <summary>
        /// Category of element
        /// </summary>
        public StructureTypeCategory Category { get { return this.category; } }

        /// <summary>
        ///  Returns a structure type from categories specific types by its name
        /// </summary>
        /// <param name="tag">Type name</param>
        public static explicit operator StructureTypeStandard(string tag)
        {
            // Tags match case-sensitively: "P" finds the paragraph type, but "p" throws
            // InvalidCastException. Only the types declared in this class can be found. A null tag
            // makes TryGetValue throw ArgumentNullException.
            if (standards.TryGetValue(tag, out StructureTypeStandard structureTypeStandard))
            {
                return structureTypeStandard;
            }
            else
            {
                throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Overridden ToString
        /// </summary>
        /// <returns>Type name</returns>
        public override string ToString()
        {
            return this.tag;
        }

        /// <summary>
        /// Calls factory by tag, returning a logical structure element
        /// </summary>
        /// <returns>Logical structure element</returns>
        internal Element CreateElement(DocumentContext context, PdfObject pdfObject)
        {
            // The builder receives the context and the PDF object unchanged. A type without a
            // builder cannot produce an element, so the call throws NotImplementedException with
            // the tag in the message.
            if (this.factory != null)
            {
                return this.factory(context, pdfObject);
            }
            throw new NotImplementedException("Class for tag: " + this.Tag + " is not implemented yet");
        }

        /// <summary>
        ///  Returns whether classes can be nested by standard
        /// </summary>
        /// <param name="child"> nested class </param>
        internal bool CanContainChild(StructureTypeStandard child)
        {
            // A Caption under a Table, a list or an illustration is allowed at once. Otherwise
            // category rules are checked first, then rules for specific types. A failing rule
            // returns false at once.
            var result = true;

            if (child == StructureTypeStandard.Caption && (this.category == StructureTypeCategory.IllustrationElements || this == StructureTypeStandard.Table || this == StructureTypeStandard.L))
            {
                return true;
            }

            // A grouping parent has no category restriction. A block-level parent refuses grouping
            // children. An inline parent accepts only inline and illustration children. An
            // illustration parent accepts only illustration children. Examples: P may hold Span,
            // Span may not hold P, and Figure may hold Formula but not P.
            if (this.category == StructureTypeCategory.BLSEs)
            {
                if (child.category == StructureTypeCategory.GroupingElements)
                {
                    return false;
                }
            }
            else if (this.category == StructureTypeCategory.ILSEs)
            {
                if (child.category == StructureTypeCategory.GroupingElements || child.category == StructureTypeCategory.BLSEs)
                {
                    return false;
                }
            }
            else if (this.category == StructureTypeCategory.IllustrationElements)
            {
                if (child.category != StructureTypeCategory.IllustrationElements)
                {
                    return false;
                }
            }

            // The branches below form one else-if chain, so at most one of them runs for a given
            // parent. The order matters: the TOC check is reached only when the parent is not L,
            // LI, TOC or TOCI.
            if (this == StructureTypeStandard.L)
            {
                // A list holds list items only. Example: L with P is refused, but L with LI is
                // allowed.
                if (child != StructureTypeStandard.LI)
                {
                    return false;
                }
            }
            else if (this == StructureTypeStandard.LI)
            {
                // Besides Lbl and LBody, a list item may hold Link directly. Every other child, P
                // included, is refused.
                if (child != StructureTypeStandard.Lbl && child != StructureTypeStandard.LBody && child != StructureTypeStandard.Link)
                {
                    return false;
                }
            }
            else if (this == StructureTypeStandard.TOC)
            {
                // A table of contents holds only its entries. A nested TOC has to sit inside a
                // TOCI.
                if (child != StructureTypeStandard.TOCI)
                {
                    return false;
                }
            }
            else if (this == StructureTypeStandard.TOCI)
            {
                // TOCI is a grouping element, so no category rule limits it. This branch keeps
                // only TOC and TOCI out of it directly. Example: TOCI with P is allowed.
                if (child == StructureTypeStandard.TOC || child == StructureTypeStandard.TOCI)
                {
                    return false;
                }
            }
            else if (this != StructureTypeStandard.Document && child == StructureTypeStandard.TOC)
            {
                // Reached when the child is TOC and the parent is anything other than Document, L,
                // LI, TOC or TOCI. Only Document may hold a TOC here. Example: Sect with TOC is
                // refused, but Document with TOC is allowed.
                return false;
            }
            else if (this == StructureTypeStandard.Table)
            {
                // A table takes only row groups or rows, so TH and TD have to sit inside TR.
                // Example: Table with TD is refused, but Table with TR is allowed.
                result = child == StructureTypeStandard.THead || child == StructureTypeStandard.TBody || child == StructureTypeStandard.TFoot || child == StructureTypeStandard.TR;
                if (!result)
                {
                    return false;
                }
            }
            else if (this == StructureTypeStandard.THead || this == StructureTypeStandard.TBody || this == StructureTypeStandard.TFoot)
            {
                // THead, TBody and TFoot take only rows.
                result = child == StructureTypeStandard.TR;
                if (!result)
                {
                    return false;
                }
            }
            else if (this == StructureTypeStandard.TR)
            {
                // A row takes only cells, TH or TD. Example: TR with P is refused.
                result = child == StructureTypeStandard.TH || child == StructureTypeStandard.TD;
                if (!result)
                {
                    return false;
                }
            }

            if (child == StructureTypeStandard.Caption)
            {
                if (this.category == StructureTypeCategory.IllustrationElements || this == StructureTypeStandard.Table || this == StructureTypeStandard.L)
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
