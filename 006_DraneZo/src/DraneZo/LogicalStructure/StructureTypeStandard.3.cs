/*
 * Defines the standard structure types of a tagged document as fixed, single instances, each with
 * a tag, one of four categories and a factory delegate that builds its Element. Both classes
 * register each instance in a private static dictionary as it is constructed. An explicit cast
 * from a string looks the instance up by name or tag, and ToString gives that same string back.
 * CreateElement hands the context and document object to the type's factory. CanContain decides
 * from the categories and a series of per-tag rules whether one type may sit directly inside
 * another. Each type and category exists once, so the code compares them with ==, which here is
 * reference identity.
 */
using System;
using System.Collections.Generic;
using static DraneZo.LogicalStructure.StructureTypeCategory;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Category of standard structure type.
    /// </summary>
    public sealed class StructureTypeCategory
    {
        /// <summary>
        /// _name is the key used by the string cast and by ToString. _adobeName is stored alongside
        /// it, but the cast does not look it up, so (StructureTypeCategory)"BLSEs" succeeds while
        /// "BLSE" throws.
        /// </summary>
        private readonly string _name;
        private readonly string _adobeName;

        private StructureTypeCategory(string name, string adobeName)
        {
            _name = name;
            _adobeName = adobeName;
            // Registration happens in the constructor, so every category built through it is
            // reachable by the cast; a second instance with an existing name would replace the
            // first in Map.
            Map[_name] = this;
        }

        /// <summary>
        /// Static field initializers run in textual order, so Map must stay declared above the
        /// instances below. Moved after them, the constructor would write into a null dictionary
        /// during type initialization.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeCategory> Map
            = new Dictionary<string, StructureTypeCategory>();

        /// <summary>
        /// Grouping element category.
        /// </summary>
        public static readonly StructureTypeCategory GroupingElements
            = new StructureTypeCategory("GroupingElements", "Grouping Element");

        /// <summary>
        /// Block-level structured element category.
        /// </summary>
        public static readonly StructureTypeCategory BLSEs
            = new StructureTypeCategory("BLSEs", "BLSE");

        /// <summary>
        /// Inline-level structured element category.
        /// </summary>
        public static readonly StructureTypeCategory ILSEs
            = new StructureTypeCategory("ILSEs", "ILSE");

        /// <summary>
        /// Illustration element category.
        /// </summary>
        public static readonly StructureTypeCategory IllustrationElements
            = new StructureTypeCategory("IllustrationElements", "Illustration Element");

        /// <summary>
        /// Perform type cast from <c>string</c> to <see cref="StructureTypeCategory"/>.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <returns>Structure type cetgory.</returns>
        public static explicit operator StructureTypeCategory(string name)
        {
            // Lookup is an exact, case-sensitive match with the default string comparer. An
            // unknown name ends in InvalidCastException, and a null name makes TryGetValue throw
            // ArgumentNullException.
            if (Map.TryGetValue(name, out var type))
                return type;

            throw new InvalidCastException();
        }

        /// <summary>
        /// Perform string conversion.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            // Returns the same name the cast accepts, so casting the result back gives this
            // instance.
            return _name;
        }
    }

    /// <summary>
    /// Standard structure type.
    /// </summary>
    public sealed class StructureTypeStandard
    {
        /// <summary>
        /// The category selects which broad nesting rules CanContain applies; the tag is both the
        /// dictionary key and the ToString result.
        /// </summary>
        private readonly StructureTypeCategory _category;
        private readonly string _tag;
        /// <summary>
        /// Structure element factory.
        /// </summary>
        /// <param name="context">Element context.</param>
        /// <param name="documentObject">Document object.</param>
        /// <returns>Created structure element.</returns>
        internal delegate Element ElementFactory
        (
            ElementContext context,
            IDocumentObject documentObject
        );

        /// <summary>
        /// Set once from the constructor and invoked only by CreateElement.
        /// </summary>
        private StructureTypeStandard.ElementFactory Factory { get; set; }

        /// <summary>
        /// Each instance stores its category, tag and factory and registers itself under the tag,
        /// so casting a tag string returns the same object as the static field.
        /// </summary>
        private StructureTypeStandard(StructureTypeCategory category, string tag, StructureTypeStandard.ElementFactory factory)
        {
            _category = category;
            _tag = tag;
            Factory = factory;
            Map[_tag] = this;
        }

        /// <summary>
        /// Declared before the Document field for the same reason as the category map: initializers
        /// run top to bottom, and each instance below adds itself to this dictionary while it is
        /// being created.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeStandard> Map
            = new Dictionary<string, StructureTypeStandard>();

        /// <summary>
        /// Document.
        /// </summary>
        public static readonly StructureTypeStandard Document
            = new StructureTypeStandard(GroupingElements, "Document", TaggedContentBuilder.MakeDocumentElement);

        /// <summary>
        /// Part.
        /// </summary>
        public static readonly StructureTypeStandard Part
            = new StructureTypeStandard(GroupingElements, "Part", TaggedContentBuilder.MakePartElement);

        /// <summary>
        /// Article.
        /// </summary>
        public static readonly StructureTypeStandard Art
            = new StructureTypeStandard(GroupingElements, "Art", TaggedContentBuilder.MakeArtElement);

        /// <summary>
        /// Section.
        /// </summary>
        public static readonly StructureTypeStandard Sect
            = new StructureTypeStandard(GroupingElements, "Sect", TaggedContentBuilder.MakeSectElement);

        /// <summary>
        /// Division.
        /// </summary>
        public static readonly StructureTypeStandard Div
            = new StructureTypeStandard(GroupingElements, "Div", TaggedContentBuilder.MakeDivElement);

        /// <summary>
        /// Block quote.
        /// </summary>
        public static readonly StructureTypeStandard BlockQuote
            = new StructureTypeStandard(GroupingElements, "BlockQuote", TaggedContentBuilder.MakeBlockQuoteElement);

        /// <summary>
        /// Caption.
        /// </summary>
        public static readonly StructureTypeStandard Caption
            = new StructureTypeStandard(GroupingElements, "Caption", TaggedContentBuilder.MakeCaptionElement);

        /// <summary>
        /// Table of content.
        /// </summary>
        public static readonly StructureTypeStandard TOC
            = new StructureTypeStandard(GroupingElements, "TOC", TaggedContentBuilder.MakeTocElement);

        /// <summary>
        /// Table of content item.
        /// </summary>
        public static readonly StructureTypeStandard TOCI
            = new StructureTypeStandard(GroupingElements, "TOCI", TaggedContentBuilder.MakeTociElement);

        /// <summary>
        /// Index.
        /// </summary>
        public static readonly StructureTypeStandard Index
            = new StructureTypeStandard(GroupingElements, "Index", TaggedContentBuilder.MakeIndexElement);

        /// <summary>
        /// Non structure element.
        /// </summary>
        public static readonly StructureTypeStandard NonStruct
            = new StructureTypeStandard(GroupingElements, "NonStruct", TaggedContentBuilder.MakeNonStructElement);

        /// <summary>
        /// Private element.
        /// </summary>
        public static readonly StructureTypeStandard Private
            = new StructureTypeStandard(GroupingElements, "Private", TaggedContentBuilder.MakePrivateElement);

        /// <summary>
        /// Paragraph.
        /// </summary>
        public static readonly StructureTypeStandard P
            = new StructureTypeStandard(BLSEs, "P", TaggedContentBuilder.MakeParagraphElement);

        /// <summary>
        /// Heading.
        /// </summary>
        public static readonly StructureTypeStandard H
            = new StructureTypeStandard(BLSEs, "H", TaggedContentBuilder.MakeHeaderElement);

        /// <summary>
        /// Level 1 heading.
        /// </summary>
        public static readonly StructureTypeStandard H1
            = new StructureTypeStandard(BLSEs, "H1", TaggedContentBuilder.MakeHeader1Element);

        /// <summary>
        /// Level 2 heading.
        /// </summary>
        public static readonly StructureTypeStandard H2
            = new StructureTypeStandard(BLSEs, "H2", TaggedContentBuilder.MakeHeader2Element);

        /// <summary>
        /// Level 3 heading.
        /// </summary>
        public static readonly StructureTypeStandard H3
            = new StructureTypeStandard(BLSEs, "H3", TaggedContentBuilder.MakeHeader3Element);

        /// <summary>
        /// Level 4 heading.
        /// </summary>
        public static readonly StructureTypeStandard H4
            = new StructureTypeStandard(BLSEs, "H4", TaggedContentBuilder.MakeHeader4Element);

        /// <summary>
        /// Level 5 heading.
        /// </summary>
        public static readonly StructureTypeStandard H5
            = new StructureTypeStandard(BLSEs, "H5", TaggedContentBuilder.MakeHeader5Element);

        /// <summary>
        /// Level 6 heading.
        /// </summary>
        public static readonly StructureTypeStandard H6
            = new StructureTypeStandard(BLSEs, "H6", TaggedContentBuilder.MakeHeader6Element);

        /// <summary>
        /// List.
        /// </summary>
        public static readonly StructureTypeStandard L
            = new StructureTypeStandard(BLSEs, "L", TaggedContentBuilder.MakeListElement);

        /// <summary>
        /// List item.
        /// </summary>
        public static readonly StructureTypeStandard LI
            = new StructureTypeStandard(BLSEs, "LI", TaggedContentBuilder.MakeListLiElement);

        /// <summary>
        /// List label.
        /// </summary>
        public static readonly StructureTypeStandard Lbl
            = new StructureTypeStandard(BLSEs, "Lbl", TaggedContentBuilder.MakeListLblElement);

        /// <summary>
        /// List description or body.
        /// </summary>
        public static readonly StructureTypeStandard LBody
            = new StructureTypeStandard(BLSEs, "LBody", TaggedContentBuilder.MakeListLBodyElement);

        /// <summary>
        /// Table.
        /// </summary>
        public static readonly StructureTypeStandard Table
            = new StructureTypeStandard(BLSEs, "Table", TaggedContentBuilder.MakeTableElement);

        /// <summary>
        /// Table header.
        /// </summary>
        public static readonly StructureTypeStandard THead
            = new StructureTypeStandard(BLSEs, "THead", TaggedContentBuilder.MakeTableTHeadElement);

        /// <summary>
        /// Table body.
        /// </summary>
        public static readonly StructureTypeStandard TBody
            = new StructureTypeStandard(BLSEs, "TBody", TaggedContentBuilder.MakeTableTBodyElement);

        /// <summary>
        /// Table footer.
        /// </summary>
        public static readonly StructureTypeStandard TFoot
            = new StructureTypeStandard(BLSEs, "TFoot", TaggedContentBuilder.MakeTableTFootElement);

        /// <summary>
        /// Table row.
        /// </summary>
        public static readonly StructureTypeStandard TR
            = new StructureTypeStandard(BLSEs, "TR", TaggedContentBuilder.MakeTableTRElement);

        /// <summary>
        /// Table header cell.
        /// </summary>
        public static readonly StructureTypeStandard TH
            = new StructureTypeStandard(BLSEs, "TH", TaggedContentBuilder.MakeTableTHElement);

        /// <summary>
        /// Table cell.
        /// </summary>
        public static readonly StructureTypeStandard TD
            = new StructureTypeStandard(BLSEs, "TD", TaggedContentBuilder.MakeTableTDElement);

        /// <summary>
        /// Span.
        /// </summary>
        public static readonly StructureTypeStandard Span
            = new StructureTypeStandard(ILSEs, "Span", TaggedContentBuilder.MakeSpanElement);

        /// <summary>
        /// Quote.
        /// </summary>
        public static readonly StructureTypeStandard Quote
            = new StructureTypeStandard(ILSEs, "Quote", TaggedContentBuilder.MakeQuoteElement);

        /// <summary>
        /// Note.
        /// </summary>
        public static readonly StructureTypeStandard Note
            = new StructureTypeStandard(ILSEs, "Note", TaggedContentBuilder.MakeNoteElement);

        /// <summary>
        /// Reference.
        /// </summary>
        public static readonly StructureTypeStandard Reference
            = new StructureTypeStandard(ILSEs, "Reference", TaggedContentBuilder.MakeReferenceElement);

        /// <summary>
        /// Bibliography entry.
        /// </summary>
        public static readonly StructureTypeStandard BibEntry
            = new StructureTypeStandard(ILSEs, "BibEntry", TaggedContentBuilder.MakeBibEntryElement);

        /// <summary>
        /// Code.
        /// </summary>
        public static readonly StructureTypeStandard Code
            = new StructureTypeStandard(ILSEs, "Code", TaggedContentBuilder.MakeCodeElement);

        /// <summary>
        /// Link.
        /// </summary>
        public static readonly StructureTypeStandard Link
            = new StructureTypeStandard(ILSEs, "Link", TaggedContentBuilder.MakeLinkElement);

        /// <summary>
        /// Annotation.
        /// </summary>
        public static readonly StructureTypeStandard Annot
            = new StructureTypeStandard(ILSEs, "Annot", TaggedContentBuilder.MakeAnnotElement);

        /// <summary>
        /// Ruby.
        /// </summary>
        public static readonly StructureTypeStandard Ruby
            = new StructureTypeStandard(ILSEs, "Ruby", TaggedContentBuilder.MakeRubyElement);

        /// <summary>
        /// Ruby base text.
        /// </summary>
        public static readonly StructureTypeStandard RB
            = new StructureTypeStandard(ILSEs, "RB", TaggedContentBuilder.MakeRubyRBElement);

        /// <summary>
        /// Ruby annotation text.
        /// </summary>
        public static readonly StructureTypeStandard RT
            = new StructureTypeStandard(ILSEs, "RT", TaggedContentBuilder.MakeRubyRTElement);

        /// <summary>
        /// Ruby punctuation.
        /// </summary>
        public static readonly StructureTypeStandard RP
            = new StructureTypeStandard(ILSEs, "RP", TaggedContentBuilder.MakeRubyRPElement);

        /// <summary>
        /// Warichu.
        /// </summary>
        public static readonly StructureTypeStandard Warichu
            = new StructureTypeStandard(ILSEs, "Warichu", TaggedContentBuilder.MakeWarichuElement);

        /// <summary>
        /// Warichu text.
        /// </summary>
        public static readonly StructureTypeStandard WT
            = new StructureTypeStandard(ILSEs, "WT", TaggedContentBuilder.MakeWarichuWTElement);

        /// <summary>
        /// Warichu punctuation.
        /// </summary>
        public static readonly StructureTypeStandard WP
            = new StructureTypeStandard(ILSEs, "WP", TaggedContentBuilder.MakeWarichuWPElement);

        /// <summary>
        /// Figure.
        /// </summary>
        public static readonly StructureTypeStandard Figure
            = new StructureTypeStandard(IllustrationElements, "Figure", TaggedContentBuilder.MakeFigureElement);

        /// <summary>
        /// Formula.
        /// </summary>
        public static readonly StructureTypeStandard Formula
            = new StructureTypeStandard(IllustrationElements, "Formula", TaggedContentBuilder.MakeFormulaElement);

        /// <summary>
        /// Control.
        /// </summary>
        public static readonly StructureTypeStandard Form
            = new StructureTypeStandard(IllustrationElements, "Form", TaggedContentBuilder.MakeFormElement);

        /// <summary>
        /// Tag.
        /// </summary>
        public string Tag
        {
            get { return _tag; }
        }

        /// <summary>
        /// Category.
        /// </summary>
        public StructureTypeCategory Category
        {
            get { return _category; }
        }

        /// <summary>
        /// Perform type cast from <c>string</c> to <see cref="StructureTypeStandard"/>.
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <returns>Structure type standard.</returns>
        public static explicit operator StructureTypeStandard(string tag)
        {
            // Exact, case-sensitive match on the tag: "H1" gives H1, but "h1" throws
            // InvalidCastException. A null tag throws ArgumentNullException from the dictionary.
            if (Map.TryGetValue(tag, out var type))
                return type;

            throw new InvalidCastException();
        }

        /// <summary>
        /// Perform string conversion.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            // Returns the tag, so (StructureTypeStandard)x.ToString() yields x again.
            return _tag;
        }

        /// <summary>
        /// Builds the element for this type by passing both arguments straight to the factory. A
        /// type with no factory produces a NotImplementedException that names its tag instead of a
        /// null delegate call.
        /// </summary>
        internal Element CreateElement(ElementContext context, IDocumentObject documentObject)
        {
            if (Factory == null)
            {
                throw new NotImplementedException(
                    "Structure element with tag " + Tag + " is not supported for now. Please tell us about that.");
            }

            return Factory(context, documentObject);
        }

        /// <summary>
        /// Returns whether child may be placed directly under this type. The checks run in order
        /// and the first failing one returns false: the Caption exception, the category rules, the
        /// list rules, the TOC rules, then the table rules. Anything that passes them all is
        /// allowed. Example: P under Sect is true, because a grouping parent skips the category
        /// rules and no tag rule matches Sect.
        /// </summary>
        internal bool CanContain(StructureTypeStandard child)
        {

            // Starts true and is turned false only by the table checks, which return immediately
            // when it does; reaching the end therefore means no rule rejected the pair.
            var IsValid = true;

            // A Caption under a Table, a list or an illustration is allowed before the other rules.
            if (child == StructureTypeStandard.Caption
                && (_category == IllustrationElements || this == StructureTypeStandard.Table || this == StructureTypeStandard.L))
                return true;

            // Category rules apply only to non-grouping parents: a block parent rejects grouping
            // children, an inline parent rejects grouping and block children, and an illustration
            // parent accepts only illustration children. Example: Span under P passes as inline
            // under block, P under Span returns false, and P under Figure returns false.
            if (_category != GroupingElements)
            {
                if (_category == BLSEs)
                {
                    if (child._category == GroupingElements)
                        return false;
                }
                else if (_category == ILSEs)
                {
                    if (child._category == GroupingElements || child._category == BLSEs)
                        return false;
                }
                else if (_category == IllustrationElements && child._category != IllustrationElements)
                {
                    return false;
                }
            }

            // A list accepts only list items here; a Caption under L already returned true above.
            if (this == L && child != StructureTypeStandard.LI)
                return false;

            // A list item accepts only Lbl, LBody or Link, so P under LI returns false.
            if (this == LI
                && child != StructureTypeStandard.Lbl
                && child != StructureTypeStandard.LBody
                && child != StructureTypeStandard.Link)
                return false;

            // A TOC accepts only TOCI children, which also rejects a TOC nested in a TOC.
            if (this == TOC)
                if (child != StructureTypeStandard.TOCI)
                    return false;

            // TOCI may not hold another TOC or TOCI. Because TOCI is a grouping type, other
            // children such as Link or P go on to the later rules and are allowed.
            if (this == TOCI)
            {
                if (child == StructureTypeStandard.TOC || child == StructureTypeStandard.TOCI)
                    return false;
            }

            // A TOC may sit directly only under Document: TOC under Sect returns false, while TOC
            // under Document passes the remaining rules and is allowed.
            if (this != StructureTypeStandard.Document)
                if (child == StructureTypeStandard.TOC)
                    return false;

            // Under Table only THead, TBody, TFoot or TR pass, so rows may come straight under the
            // table; anything else, apart from the early Caption case, returns false.
            if (this == StructureTypeStandard.Table)
            {
                IsValid = (child == StructureTypeStandard.THead
                    || child == StructureTypeStandard.TBody
                    || child == StructureTypeStandard.TFoot
                    || child == StructureTypeStandard.TR
                    );

                if (!IsValid)
                    return false;
            }

            // Header, body and footer sections accept rows only.
            if (this == StructureTypeStandard.THead
                || this == StructureTypeStandard.TBody
                || this == StructureTypeStandard.TFoot)
            {
                IsValid = (child == StructureTypeStandard.TR
                   );
                if (!IsValid)
                    return false;
            }

            // A row accepts only header and data cells, so P under TR returns false. P under TD
            // passes, since TD is a block type with no tag rule of its own.
            if (this == StructureTypeStandard.TR)
            {
                IsValid = (child == StructureTypeStandard.TH
                    || child == StructureTypeStandard.TD
                    );
                if (!IsValid)
                    return false;
            }

            if (child == StructureTypeStandard.Caption)
            {
                if (_category == IllustrationElements
                    || this == StructureTypeStandard.Table
                    || this == StructureTypeStandard.L
                    )
                    IsValid = true;
            }
            return IsValid;
        }
    }
}
