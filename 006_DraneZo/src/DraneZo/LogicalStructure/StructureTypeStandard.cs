/*
 * Defines the standard structure types as a closed set of singleton instances, each pairing a tag
 * with a category and a delegate that builds its Element. Every constructor call adds the instance
 * to a static tag dictionary, which an explicit string cast reads, so a tag string such as "TOCI"
 * resolves to the same instance and ToString returns the tag back. CreateElement forwards a
 * builder and stream object to the stored delegate, and CanContain decides by category and per-tag
 * rules whether one type may nest directly in another. Because the constructor is private and no
 * equality operator is defined, types are compared by reference.
 */
using System;
using System.Collections.Generic;


namespace DraneZo.LogicalStructure
{
    public sealed class StructureTypeStandard
    {
        /// <summary>
        /// Signature each type's element factory must match; CreateElement passes its two arguments
        /// through unchanged.
        /// </summary>
        internal delegate Element ElementBuilder(TaggedPdfBuilder builder, IStreamObject streamObject);

        readonly StructureTypeCategory _category;
        readonly string _tag;
        ElementBuilder _eleCreater;

        /// <summary>
        /// Private, so the static fields below are the only instances; registration happens here,
        /// and a repeated tag would replace the earlier entry in the dictionary.
        /// </summary>
        StructureTypeStandard(StructureTypeCategory category, string tag, ElementBuilder elementCreater)
        {
            _category = category;
            _tag = tag;
            _eleCreater = elementCreater;
            implementedTypes[_tag] = this;
        }

        /// <summary>
        /// Declared before the static instances: field initializers run in textual order, so moving
        /// this below them would leave it null when the first constructor writes to it, failing
        /// type initialization.
        /// </summary>
        static readonly Dictionary<string, StructureTypeStandard> implementedTypes = new Dictionary<string, StructureTypeStandard>();

        /// <summary>
        /// Grouping types: CanContain skips its category checks for them, so they pass that stage
        /// for a host of any category and only per-tag rules can refuse one.
        /// </summary>
        public static readonly StructureTypeStandard Document = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Document", 
            TaggedContentAdapter.BuildDocumentElement);
        public static readonly StructureTypeStandard Part = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Part",
            TaggedContentAdapter.BuildPartElement);
        public static readonly StructureTypeStandard Art = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Art",
            TaggedContentAdapter.BuildArtElement);
        public static readonly StructureTypeStandard Sect = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Sect",
            TaggedContentAdapter.BuildSectElement);
        public static readonly StructureTypeStandard Div = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Div",
            TaggedContentAdapter.BuildDivElement);
        public static readonly StructureTypeStandard BlockQuote = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "BlockQuote",
            TaggedContentAdapter.BuildBlockQuoteElement);
        public static readonly StructureTypeStandard Caption = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Caption",
            TaggedContentAdapter.BuildCaptionElement);
        public static readonly StructureTypeStandard TOC = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "TOC",
            TaggedContentAdapter.BuildTocElement);
        public static readonly StructureTypeStandard TOCI = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "TOCI",
            TaggedContentAdapter.BuildTociElement);
        public static readonly StructureTypeStandard Index = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Index",
            TaggedContentAdapter.BuildIndexElement);
        public static readonly StructureTypeStandard NonStruct = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "NonStruct",
            TaggedContentAdapter.BuildNonStructElement);
        public static readonly StructureTypeStandard Private = new StructureTypeStandard(
            StructureTypeCategory.GroupingElements, "Private",
            TaggedContentAdapter.BuildPrivateElement);
        /// <summary>
        /// Block-level types: by category they may hold block-level, inline and illustration types
        /// but no grouping ones, except a Caption inside Table or L.
        /// </summary>
        public static readonly StructureTypeStandard P = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "P",
            TaggedContentAdapter.BuildParagraphElement);
        public static readonly StructureTypeStandard H = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H",
            TaggedContentAdapter.BuildHeaderElement);
        public static readonly StructureTypeStandard H1 = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H1",
            TaggedContentAdapter.BuildHeader1Element);
        public static readonly StructureTypeStandard H2 = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H2",
            TaggedContentAdapter.BuildHeader2Element);
        public static readonly StructureTypeStandard H3 = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H3",
            TaggedContentAdapter.BuildHeader3Element);
        public static readonly StructureTypeStandard H4 = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H4",
            TaggedContentAdapter.BuildHeader4Element);
        public static readonly StructureTypeStandard H5 = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H5",
            TaggedContentAdapter.BuildHeader5Element);
        public static readonly StructureTypeStandard H6 = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "H6",
            TaggedContentAdapter.BuildHeader6Element);
        public static readonly StructureTypeStandard L = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "L",
            TaggedContentAdapter.BuildListElement);
        public static readonly StructureTypeStandard LI = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "LI",
            TaggedContentAdapter.BuildListLIElement);
        public static readonly StructureTypeStandard Lbl = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "Lbl",
            TaggedContentAdapter.BuildListLblElement);
        public static readonly StructureTypeStandard LBody = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "LBody",
            TaggedContentAdapter.BuildListLBodyElement);
        public static readonly StructureTypeStandard Table = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "Table",
            TaggedContentAdapter.BuildTableElement);
        public static readonly StructureTypeStandard THead = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "THead",
            TaggedContentAdapter.BuildTableTHeadElement);
        public static readonly StructureTypeStandard TBody = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "TBody",
            TaggedContentAdapter.BuildTableTBodyElement);
        public static readonly StructureTypeStandard TFoot = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "TFoot",
            TaggedContentAdapter.BuildTableTFootElement);
        public static readonly StructureTypeStandard TR = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "TR",
            TaggedContentAdapter.BuildTableTRElement);
        public static readonly StructureTypeStandard TH = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "TH",
            TaggedContentAdapter.BuildTableTHElement);
        public static readonly StructureTypeStandard TD = new StructureTypeStandard(
            StructureTypeCategory.BLSEs, "TD",
            TaggedContentAdapter.BuildTableTDElement);
        /// <summary>
        /// Inline types: by category they may hold only inline and illustration types.
        /// </summary>
        public static readonly StructureTypeStandard Span = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Span",
            TaggedContentAdapter.BuildSpanElement);
        public static readonly StructureTypeStandard Quote = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Quote",
            TaggedContentAdapter.BuildQuoteElement);
        public static readonly StructureTypeStandard Note = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Note",
            TaggedContentAdapter.BuildNoteElement);
        public static readonly StructureTypeStandard Reference = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Reference",
            TaggedContentAdapter.BuildReferenceElement);
        public static readonly StructureTypeStandard BibEntry = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "BibEntry",
            TaggedContentAdapter.BuildBibEntryElement);
        public static readonly StructureTypeStandard Code = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Code",
            TaggedContentAdapter.BuildCodeElement);
        public static readonly StructureTypeStandard Link = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Link",
            TaggedContentAdapter.BuildLinkElement);
        public static readonly StructureTypeStandard Annot = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Annot",
            TaggedContentAdapter.BuildAnnotElement);
        public static readonly StructureTypeStandard Ruby = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Ruby",
            TaggedContentAdapter.BuildRubyElement);
        public static readonly StructureTypeStandard RB = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "RB",
            TaggedContentAdapter.BuildRubyRBElement);
        public static readonly StructureTypeStandard RT = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "RT",
            TaggedContentAdapter.BuildRubyRTElement);
        public static readonly StructureTypeStandard RP = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "RP",
            TaggedContentAdapter.BuildRubyRPElement);
        public static readonly StructureTypeStandard Warichu = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "Warichu",
            TaggedContentAdapter.BuildWarichuElement);
        public static readonly StructureTypeStandard WT = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "WT",
            TaggedContentAdapter.BuildWarichuWTElement);
        public static readonly StructureTypeStandard WP = new StructureTypeStandard(
            StructureTypeCategory.ILSEs, "WP",
            TaggedContentAdapter.BuildWarichuWPElement);
        /// <summary>
        /// Illustration types: they may hold only other illustration types, plus a Caption.
        /// </summary>
        public static readonly StructureTypeStandard Figure = new StructureTypeStandard(
            StructureTypeCategory.IllustrationElements, "Figure",
            TaggedContentAdapter.BuildFigureElement);
        public static readonly StructureTypeStandard Formula = new StructureTypeStandard(
            StructureTypeCategory.IllustrationElements, "Formula",
            TaggedContentAdapter.BuildFormulaElement);
        public static readonly StructureTypeStandard Form = new StructureTypeStandard(
            StructureTypeCategory.IllustrationElements, "Form",
            TaggedContentAdapter.BuildFormElement);

        public string Tag { get { return _tag; } }

        public StructureTypeCategory Category { get { return _category; } }

        /// <summary>
        /// The dictionary uses the default ordinal, case-sensitive comparer, so "h1" throws
        /// InvalidCastException where "H1" returns H1; a null tag makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static explicit operator StructureTypeStandard(string tag)
        {
            if (implementedTypes.TryGetValue(tag, out var type))
                return type;
            throw new System.InvalidCastException();
        }

        /// <summary>
        /// Returns the tag, so (StructureTypeStandard)x.ToString() yields x again for every
        /// registered type.
        /// </summary>
        public override string ToString()
        {
            return _tag;
        }

        /// <summary>
        /// Delegates to the factory given at construction; a type built with a null factory throws
        /// NotImplementedException naming its tag instead of returning anything.
        /// </summary>
        internal Element CreateElement(TaggedPdfBuilder builder, IStreamObject streamObject)
        {
            if (_eleCreater != null)
            {
                // Whatever the factory returns, including null, is passed back to the caller as
                // is.
                return _eleCreater(builder, streamObject);
            }
            throw new NotImplementedException("Structure type " + Tag + " not implemented");
        }

        /// <summary>
        /// Answers whether host may be nested directly inside this type. A Caption in a table, list or
        /// illustration is accepted at once; otherwise category rules are checked first, then per-tag
        /// rules, and the first rule that fails returns false. For example,
        /// P.CanContain(Span) is true, but Span.CanContain(P) is false because inline elements hold
        /// no block-level ones.
        /// </summary>
        internal bool CanContain(StructureTypeStandard host)
        {
            // Stays true unless a table rule rejects the pair, and each of those rules returns at
            // once when it does.
            bool relative = true;
            // Checked first because Caption is itself a grouping element, which the category rules
            // below would reject inside Table, L and every illustration type.
            if (host == Caption && (_category == StructureTypeCategory.IllustrationElements
                || this == Table || this == L))
                return true;
            // Grouping containers skip this block entirely, so by category they accept any host.
            if (_category != StructureTypeCategory.GroupingElements)
            {
                if (_category == StructureTypeCategory.BLSEs)
                {
                    // For example P.CanContain(Sect) is false here; a null host throws
                    // NullReferenceException at this read.
                    if (host._category == StructureTypeCategory.GroupingElements)
                        return false;
                }
                else if (_category == StructureTypeCategory.ILSEs)
                {
                    // Inline containers refuse grouping and block-level hosts, leaving inline and
                    // illustration ones: Span.CanContain(Link) and Span.CanContain(Figure) are
                    // both true.
                    if (host._category == StructureTypeCategory.GroupingElements
                        || host._category == StructureTypeCategory.BLSEs)
                        return false;
                }
                else if (_category == StructureTypeCategory.IllustrationElements)
                {
                    // Figure.CanContain(Formula) passes this check, while Figure.CanContain(P) is
                    // false here.
                    if (host._category != StructureTypeCategory.IllustrationElements)
                        return false;
                }
            }

            // A list holds only list items (a Caption was accepted above). The category check has
            // already run, so a list can hold no other grouping element.
            if (this == L && host != LI)
                return false;

            // An item holds a label, a body or a Link; the category check has already let all
            // three through, since Lbl and LBody are block-level and Link is inline.
            if (this == LI && host != Lbl && host != LBody && host != Link)
                return false;

            // A table of contents holds only its entries; TOC is a grouping type, so no category
            // rule limits it before this point.
            if (this == TOC && host != TOCI)
                return false;

            // Entries cannot hold another TOC or TOCI, but may hold other types, for example a
            // Reference or a P.
            if (this == TOCI && (host == TOC || host == TOCI))
                return false;

            // Applies to every container: a TOC may sit only directly under Document, so
            // Sect.CanContain(TOC) is false while Document.CanContain(TOC) is true.
            if (this != Document && host == TOC)
                return false;

            // Table, row groups and rows form a fixed chain: Table holds THead, TBody, TFoot or
            // TR; each row group holds only TR; TR holds only TH or TD. So Table.CanContain(TD) is
            // false and needs a TR in between.
            if (this == Table)
            {
                relative = host == THead || host == TBody || host == TFoot || host == TR;
                if (!relative)
                    return false;
            }

            if (this == THead || this == TBody || this == TFoot)
            {
                relative = host == TR;
                if (!relative)
                    return false;
            }

            if (this == TR)
            {
                relative = host == TH || host == TD;
                if (!relative)
                    return false;
            }

            if (host == Caption)
            {
                if (_category == StructureTypeCategory.IllustrationElements 
                    || this == Table
                    || this == L)
                    relative = true;
            }

            // Every failing rule has already returned, so reaching here means the pair is
            // accepted; for example TD.CanContain(Table) ends here as true, since no rule limits
            // what a cell holds.
            return relative;
        }
    }
}
