using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Facades;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Type of structural element
    /// </summary>
    public sealed class StructureTypeStandard
    {
        /// <summary>
        /// Factory that builds the concrete Element for a structure type when reading from PDF.
        /// Each standard type holds one.
        /// </summary>
        internal delegate Element BuildElementDelegate(ElementContext context, IPdfObject pdfObject);

        /// <summary>
        /// Must stay declared before the standard types below. Static initializers run in order,
        /// and each constructor registers itself here by tag.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeStandard> types = new Dictionary<string, StructureTypeStandard>();

        #region Grouping Elemets
        /// <summary>
        /// Standard structure type Document.
        /// </summary>
        public static readonly StructureTypeStandard Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Document", TaggedContent.CreateDocumentElement);

        /// <summary>
        /// Standard structure type Part.
        /// </summary>
        public static readonly StructureTypeStandard Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Part", TaggedContent.NewPartElement);

        /// <summary>
        /// Standard structure type Art.
        /// </summary>
        public static readonly StructureTypeStandard Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Art", TaggedContent.NewArtElement);

        /// <summary>
        /// Standard structure type Sect.
        /// </summary>
        public static readonly StructureTypeStandard Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Sect", TaggedContent.NewSectElement);

        /// <summary>
        /// Standard structure type Div.
        /// </summary>
        public static readonly StructureTypeStandard Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Div", TaggedContent.NewDivElement);

        /// <summary>
        /// Standard structure type Blockquote.
        /// </summary>
        public static readonly StructureTypeStandard BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "BlockQuote", TaggedContent.NewBlockQuoteElement);

        /// <summary>
        /// Standard structure type Caption.
        /// </summary>
        public static readonly StructureTypeStandard Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Caption", TaggedContent.NewCaptionElement);

        /// <summary>
        /// Standard structure type TOC.
        /// </summary>
        public static readonly StructureTypeStandard TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "TOC", TaggedContent.NewTocElement);

        /// <summary>
        /// Standard structure type TOCI.
        /// </summary>
        public static readonly StructureTypeStandard TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "TOCI", TaggedContent.NewTociElement);

        /// <summary>
        /// Standard structure type Index.
        /// </summary>
        public static readonly StructureTypeStandard Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Index", TaggedContent.NewIndexElement);

        /// <summary>
        /// Standard structure type NonStruct.
        /// </summary>
        public static readonly StructureTypeStandard NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "NonStruct", TaggedContent.NewNonStructElement);

        /// <summary>
        /// Standard structure type Private.
        /// </summary>
        public static readonly StructureTypeStandard Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Private", TaggedContent.NewPrivateElement);
        #endregion

        #region BLSEs
        /// <summary>
        /// Standard structure type P.
        /// </summary>
        public static readonly StructureTypeStandard P = new StructureTypeStandard(StructureTypeCategory.BLSEs, "P", TaggedContent.NewParagraphElement);

        /// <summary>
        /// Standard structure type H.
        /// </summary>
        public static readonly StructureTypeStandard H = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H", TaggedContent.NewHeaderElement);

        /// <summary>
        /// Standard structure type H1.
        /// </summary>
        public static readonly StructureTypeStandard H1 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H1", TaggedContent.NewHeader1Element);

        /// <summary>
        /// Standard structure type H2.
        /// </summary>
        public static readonly StructureTypeStandard H2 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H2", TaggedContent.NewHeader2Element);

        /// <summary>
        /// Standard structure type H3.
        /// </summary>
        public static readonly StructureTypeStandard H3 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H3", TaggedContent.NewHeader3Element);

        /// <summary>
        /// Standard structure type H4.
        /// </summary>
        public static readonly StructureTypeStandard H4 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H4", TaggedContent.NewHeader4Element);

        /// <summary>
        /// Standard structure type H5.
        /// </summary>
        public static readonly StructureTypeStandard H5 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H5", TaggedContent.NewHeader5Element);

        /// <summary>
        /// Standard structure type H6.
        /// </summary>
        public static readonly StructureTypeStandard H6 = new StructureTypeStandard(StructureTypeCategory.BLSEs, "H6", TaggedContent.NewHeader6Element);

        /// <summary>
        /// Standard structure type L.
        /// </summary>
        public static readonly StructureTypeStandard L = new StructureTypeStandard(StructureTypeCategory.BLSEs, "L", TaggedContent.NewListElement);

        /// <summary>
        /// Standard structure type LI.
        /// </summary>
        public static readonly StructureTypeStandard LI = new StructureTypeStandard(StructureTypeCategory.BLSEs, "LI", TaggedContent.NewListLiElement);

        /// <summary>
        /// Standard structure type Lbl.
        /// </summary>
        public static readonly StructureTypeStandard Lbl = new StructureTypeStandard(StructureTypeCategory.BLSEs, "Lbl", TaggedContent.NewListLblElement);

        /// <summary>
        /// Standard structure type Lbody.
        /// </summary>
        public static readonly StructureTypeStandard LBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, "LBody", TaggedContent.NewListLBodyElement);

        /// <summary>
        /// Standard structure type Table.
        /// </summary>
        public static readonly StructureTypeStandard Table = new StructureTypeStandard(StructureTypeCategory.BLSEs, "Table", TaggedContent.NewTableElement);

        /// <summary>
        /// Standard structure type THead.
        /// </summary>
        public static readonly StructureTypeStandard THead = new StructureTypeStandard(StructureTypeCategory.BLSEs, "THead", TaggedContent.NewTableTHeadElement);

        /// <summary>
        /// Standard structure type TBody.
        /// </summary>
        public static readonly StructureTypeStandard TBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TBody", TaggedContent.NewTableTBodyElement);

        /// <summary>
        /// Standard structure type TFoot.
        /// </summary>
        public static readonly StructureTypeStandard TFoot = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TFoot", TaggedContent.NewTableTFootElement);

        /// <summary>
        /// Standard structure type TR.
        /// </summary>
        public static readonly StructureTypeStandard TR = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TR", TaggedContent.NewTableTRElement);

        /// <summary>
        /// Standard structure type TH.
        /// </summary>
        public static readonly StructureTypeStandard TH = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TH", TaggedContent.NewTableTHElement);

        /// <summary>
        /// Standard structure type TD.
        /// </summary>
        public static readonly StructureTypeStandard TD = new StructureTypeStandard(StructureTypeCategory.BLSEs, "TD", TaggedContent.NewTableTDElement);
        #endregion

        #region ILSEs
        /// <summary>
        /// Standard structure type Span.
        /// </summary>
        public static readonly StructureTypeStandard Span = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Span", TaggedContent.NewSpanElement);

        /// <summary>
        /// Standard structure type Quote.
        /// </summary>
        public static readonly StructureTypeStandard Quote = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Quote", TaggedContent.NewQuoteElement);

        /// <summary>
        /// Standard structure type Note.
        /// </summary>
        public static readonly StructureTypeStandard Note = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Note", TaggedContent.NewNoteElement);

        /// <summary>
        /// Standard structure type Reference.
        /// </summary>
        public static readonly StructureTypeStandard Reference = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Reference", TaggedContent.NewReferenceElement);

        /// <summary>
        /// Standard structure type BibEntry.
        /// </summary>
        public static readonly StructureTypeStandard BibEntry = new StructureTypeStandard(StructureTypeCategory.ILSEs, "BibEntry", TaggedContent.NewBibEntryElement);

        /// <summary>
        /// Standard structure type Code.
        /// </summary>
        public static readonly StructureTypeStandard Code = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Code", TaggedContent.NewCodeElement);

        /// <summary>
        /// Standard structure type Link.
        /// </summary>
        public static readonly StructureTypeStandard Link = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Link", TaggedContent.NewLinkElement);

        /// <summary>
        /// Standard structure type Annot.
        /// </summary>
        public static readonly StructureTypeStandard Annot = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Annot", TaggedContent.NewAnnotElement);

        /// <summary>
        /// Standard structure type Ruby.
        /// </summary>
        public static readonly StructureTypeStandard Ruby = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Ruby", TaggedContent.NewRubyElement);

        /// <summary>
        /// Standard structure type RB.
        /// </summary>
        public static readonly StructureTypeStandard RB = new StructureTypeStandard(StructureTypeCategory.ILSEs, "RB", TaggedContent.NewRubyRbElement);

        /// <summary>
        /// Standard structure type RT.
        /// </summary>
        public static readonly StructureTypeStandard RT = new StructureTypeStandard(StructureTypeCategory.ILSEs, "RT", TaggedContent.NewRubyRtElement);

        /// <summary>
        /// Standard structure type RP.
        /// </summary>
        public static readonly StructureTypeStandard RP = new StructureTypeStandard(StructureTypeCategory.ILSEs, "RP", TaggedContent.NewRubyRpElement);

        /// <summary>
        /// Standard structure type Warichu.
        /// </summary>
        public static readonly StructureTypeStandard Warichu = new StructureTypeStandard(StructureTypeCategory.ILSEs, "Warichu", TaggedContent.NewWarichuElement);

        /// <summary>
        /// Standard structure type WT.
        /// </summary>
        public static readonly StructureTypeStandard WT = new StructureTypeStandard(StructureTypeCategory.ILSEs, "WT", TaggedContent.NewWarichuWtElement);

        /// <summary>
        /// Standard structure type WP.
        /// </summary>
        public static readonly StructureTypeStandard WP = new StructureTypeStandard(StructureTypeCategory.ILSEs, "WP", TaggedContent.NewWarichuWpElement);
        #endregion

        #region Illustration Elements
        /// <summary>
        /// Standard structure type Figure.
        /// </summary>
        public static readonly StructureTypeStandard Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Figure", TaggedContent.NewFigureElement);

        /// <summary>
        /// Standard structure type Formula.
        /// </summary>
        public static readonly StructureTypeStandard Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Formula", TaggedContent.NewFormulaElement);

        /// <summary>
        /// Standard structure type Form.
        /// </summary>
        public static readonly StructureTypeStandard Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Form", TaggedContent.NewFormElement);

        #endregion
        /// <summary>
        /// The category drives the first stage of CanContain. The tag is the registry key and the
        /// text returned by Tag and ToString.
        /// </summary>
        private readonly StructureTypeCategory mcategory;
        private readonly string mtag;
        private BuildElementDelegate mCreateElementFromPdf;


        private StructureTypeStandard(StructureTypeCategory category, string tag, BuildElementDelegate createElementFromPdf)
        {
            this.mcategory = category;
            this.mtag = tag;
            this.mCreateElementFromPdf = createElementFromPdf;

            // A repeated tag replaces the earlier registration rather than throwing, so the last
            // type declared with that tag is the one the cast returns.
            types[mtag] = this;
        }

        /// <summary>
        /// Get structure type.
        /// </summary>
        public string Tag
        {
            get { return mtag; }
        }

        /// <summary>
        /// Get structure type category.
        /// </summary>
        public StructureTypeCategory Category
        {
            get { return mcategory; }
        }

        /// <summary>
        /// Get StructureTypeStandard from tag.
        /// </summary>
        /// <param name="tag">Tag of standard</param>
        /// <returns>StructureTypeStandard.</returns>
        public static explicit operator StructureTypeStandard(string tag)
        {
            StructureTypeStandard standard;
            // Exact, case-sensitive match: "LBody" returns LBody, while "Lbody" or "lbody" throws
            // InvalidCastException. A null tag throws ArgumentNullException from TryGetValue.
            if (types.TryGetValue(tag, out standard))
            {
                return standard;
            }

            throw new System.InvalidCastException();
        }

        /// <summary>
        /// Return structure tag.
        /// </summary>
        /// <returns>Structure tag.</returns>
        public override string ToString()
        {
            return mtag;
        }

        /// <summary>
        /// Create Element from PDF
        /// </summary>
        /// <param name="context">Element context</param>
        /// <param name="pdfObject">Source object</param>
        /// <returns>New element</returns>
        internal Element BuildElement(ElementContext context, IPdfObject pdfObject)
        {
            // A type without a factory cannot be built from PDF, and the exception names its tag.
            if (mCreateElementFromPdf != null)
            {
                return mCreateElementFromPdf(context, pdfObject);
            }
            throw new System.NotImplementedException("Element " + Tag + " not implemented");
        }

        /// <summary>
        /// Is child structure can nest structure from another category
        /// </summary>
        /// <param name="structureType">testing structure type</param>
        /// <returns>True in successfully</returns>
        internal bool CanContain(StructureTypeStandard structureType)
        {
            // Starts permissive: a pair that no rule below refuses is allowed.
            bool result = true;

            // A Caption may be a child of a Table, a list or an illustration element.
            if (structureType == StructureTypeStandard.Caption &&
                (this.mcategory == StructureTypeCategory.IllustrationElements || this == StructureTypeStandard.Table || this == StructureTypeStandard.L))
                return true;

            // Grouping elements accept every category. Only the type-specific rules below can
            // refuse their children.
            if (this.mcategory == StructureTypeCategory.GroupingElements)
            {
            }
            else if (this.mcategory == StructureTypeCategory.BLSEs)
            {
                // Block-level elements refuse grouping elements but accept other block, inline and
                // illustration elements.
                if (structureType.mcategory == StructureTypeCategory.GroupingElements)
                {
                    return false;
                }
            }
            else if (this.mcategory == StructureTypeCategory.ILSEs)
            {
                // Inline elements accept only inline and illustration elements.
                if (structureType.mcategory == StructureTypeCategory.GroupingElements ||
                    structureType.mcategory == StructureTypeCategory.BLSEs)
                    return false;
            }
            else if (this.mcategory == StructureTypeCategory.IllustrationElements)
            {
                // Illustration elements accept only other illustration elements and a Caption.
                if (structureType.mcategory != StructureTypeCategory.IllustrationElements)
                    return false;
            }

            // L holds only LI (or a Caption), and LI holds only Lbl, LBody or Link. A Link is inline, which the
            // block-level gate above already allows under LI.
            if (this == StructureTypeStandard.L && structureType != StructureTypeStandard.LI)
                return false;
            if (this == StructureTypeStandard.LI &&
                !(structureType == StructureTypeStandard.Lbl || structureType == StructureTypeStandard.LBody || structureType == StructureTypeStandard.Link))
                return false;
            // TOC holds only TOCI, and a TOCI may not directly hold another TOC or TOCI.
            if (this == StructureTypeStandard.TOC && structureType != StructureTypeStandard.TOCI)
                return false;
            if (this == StructureTypeStandard.TOCI && (structureType == StructureTypeStandard.TOC || structureType == StructureTypeStandard.TOCI))
                return false;
            // Only Document may hold a TOC. Together with the rules above, a TOC always sits
            // directly under Document and cannot nest.
            if (this != StructureTypeStandard.Document && structureType == StructureTypeStandard.TOC)
                return false;

            // Table holds only THead, TBody, TFoot, TR or a Caption; the three row groups hold only TR; TR
            // holds only TH or TD. Example: Table.CanContain(TR) is true and Table.CanContain(TD)
            // is false, so cells must sit in a TR.
            if (this == StructureTypeStandard.Table)
            {
                result = structureType == StructureTypeStandard.THead || structureType == StructureTypeStandard.TBody ||
                      structureType == StructureTypeStandard.TFoot || structureType == StructureTypeStandard.TR;
                if (!result)
                    return false;
            }

            if (this == StructureTypeStandard.THead || this == StructureTypeStandard.TBody || this == StructureTypeStandard.TFoot)
            {
                result = structureType == StructureTypeStandard.TR;
                if (!result)
                    return false;
            }

            if (this == StructureTypeStandard.TR)
            {
                result = structureType == StructureTypeStandard.TH || structureType == StructureTypeStandard.TD;
                if (!result)
                    return false;
            }

            // can to allow Caption element to be child for this
            if (structureType == StructureTypeStandard.Caption)
            {
                if (this.mcategory == StructureTypeCategory.IllustrationElements || this == StructureTypeStandard.Table || this == StructureTypeStandard.L)
                    result = true;
            }

            return result;
        }
    }
}
