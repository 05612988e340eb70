/*
 * Defines a closed set of standard structure types, each pairing a tag string with a category and
 * a factory for building elements of that type. Each static instance adds itself to a shared
 * tag-to-instance dictionary as it is constructed, so the explicit string conversion can later
 * look up any of them by tag. CreateElement passes its arguments straight to the stored factory.
 * CanContain decides whether one type may be nested inside another: it applies a category rule
 * first, then tag-specific overrides, then a special rule for Caption children.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents a Standard Structure Type which was described in 14.8.4 of PDF 1.7 reference.
    /// </summary>
    public sealed class StructureTypeStandard
    {
        /// <summary>
        /// Static initializers run in textual order, so this dictionary must be declared before
        /// every instance field below. Each constructor writes into it; if it were declared after
        /// them, the first constructor would find it still null and type initialization would fail.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeStandard> map = new Dictionary<string, StructureTypeStandard>();

        /// <summary>
        /// Document.
        /// </summary>
        public static readonly StructureTypeStandard
            Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Document", ElementBuilders.erzc);

        /// <summary>
        /// Part.
        /// </summary>
        public static readonly StructureTypeStandard
            Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Part", ElementBuilders.erzd);

        /// <summary>
        /// Article.
        /// </summary>
        public static readonly StructureTypeStandard
            Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Art", ElementBuilders.erze);

        /// <summary>
        /// Section.
        /// </summary>
        public static readonly StructureTypeStandard
            Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Sect", ElementBuilders.erzf);

        /// <summary>
        /// Division.
        /// </summary>
        public static readonly StructureTypeStandard
            Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Div", ElementBuilders.erzg);

        /// <summary>
        /// Block quotation.
        /// </summary>
        public static readonly StructureTypeStandard
            BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "BlockQuote", ElementBuilders.erzh);

        /// <summary>
        /// Caption.
        /// </summary>
        public static readonly StructureTypeStandard
            Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Caption", ElementBuilders.erzi);

        /// <summary>
        /// Table of contents.
        /// </summary>
        public static readonly StructureTypeStandard
            TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "TOC", ElementBuilders.erzj);

        /// <summary>
        /// Table of contents item.
        /// </summary>
        public static readonly StructureTypeStandard
            TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "TOCI", ElementBuilders.erzk);

        /// <summary>
        /// Index.
        /// </summary>
        public static readonly StructureTypeStandard
            Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Index", ElementBuilders.erzl);

        /// <summary>
        /// Non structure element.
        /// </summary>
        public static readonly StructureTypeStandard
            NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "NonStruct", ElementBuilders.erzm);

        /// <summary>
        /// Private element.
        /// </summary>
        public static readonly StructureTypeStandard
            Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Private", ElementBuilders.erzn);

        /// <summary>
        /// Paragraph.
        /// </summary>
        public static readonly StructureTypeStandard
            P = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements,"P", ElementBuilders.erzo);

        /// <summary>
        /// Heading.
        /// </summary>
        public static readonly StructureTypeStandard
            H = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H", ElementBuilders.erzp);

        /// <summary>
        /// Heading level 1.
        /// </summary>
        public static readonly StructureTypeStandard
            H1 = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H1", ElementBuilders.erzr);

        /// <summary>
        /// Heading level 2.
        /// </summary>
        public static readonly StructureTypeStandard
            H2 = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H2", ElementBuilders.erzs);

        /// <summary>
        /// Heading level 3.
        /// </summary>
        public static readonly StructureTypeStandard
            H3 = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H3", ElementBuilders.erzt);

        /// <summary>
        /// Heading level 4.
        /// </summary>
        public static readonly StructureTypeStandard
            H4 = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H4", ElementBuilders.erzu);

        /// <summary>
        /// Heading level 5.
        /// </summary>
        public static readonly StructureTypeStandard
            H5 = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H5", ElementBuilders.erzv);

        /// <summary>
        /// Heading level 6.
        /// </summary>
        public static readonly StructureTypeStandard
            H6 = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "H6", ElementBuilders.erzw);

        /// <summary>
        /// List.
        /// </summary>
        public static readonly StructureTypeStandard
            L = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "L", ElementBuilders.erzx);

        /// <summary>
        /// List item.
        /// </summary>
        public static readonly StructureTypeStandard
            LI = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "LI", ElementBuilders.erzy);

        /// <summary>
        /// Label.
        /// </summary>
        public static readonly StructureTypeStandard
            Lbl = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "Lbl", ElementBuilders.erzz);

        /// <summary>
        /// List item body.
        /// </summary>
        public static readonly StructureTypeStandard
            LBody = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "LBody", ElementBuilders.esaa);

        /// <summary>
        /// Table.
        /// </summary>
        public static readonly StructureTypeStandard
            Table = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "Table", ElementBuilders.esab);

        /// <summary>
        /// Table header.
        /// </summary>
        public static readonly StructureTypeStandard
            THead = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "THead", ElementBuilders.esac);

        /// <summary>
        /// Table body.
        /// </summary>
        public static readonly StructureTypeStandard
            TBody = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "TBody", ElementBuilders.esad);

        /// <summary>
        /// Table footer.
        /// </summary>
        public static readonly StructureTypeStandard
            TFoot = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "TFoot", ElementBuilders.esae);

        /// <summary>
        /// table row.
        /// </summary>
        public static readonly StructureTypeStandard
            TR = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "TR", ElementBuilders.esaf);

        /// <summary>
        /// Table header cell.
        /// </summary>
        public static readonly StructureTypeStandard
            TH = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "TH", ElementBuilders.esag);

        /// <summary>
        /// Table data cell.
        /// </summary>
        public static readonly StructureTypeStandard
            TD = new StructureTypeStandard(StructureTypeCategory.BlockLevelElements, "TD", ElementBuilders.esah);

        /// <summary>
        /// Span.
        /// </summary>
        public static readonly StructureTypeStandard
            Span = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Span", ElementBuilders.esai);

        /// <summary>
        /// Inline quotation.
        /// </summary>
        public static readonly StructureTypeStandard
            Quote = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Quote", ElementBuilders.esaj);

        /// <summary>
        /// A note.
        /// </summary>
        public static readonly StructureTypeStandard
            Note = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Note", ElementBuilders.esak);

        /// <summary>
        /// Reference.
        /// </summary>
        public static readonly StructureTypeStandard
            Reference = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Reference", ElementBuilders.esal);

        /// <summary>
        /// Bibliography entry.
        /// </summary>
        public static readonly StructureTypeStandard
            BibEntry = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "BibEntry", ElementBuilders.esam);

        /// <summary>
        /// Computer code.
        /// </summary>
        public static readonly StructureTypeStandard
            Code = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Code", ElementBuilders.esan);

        /// <summary>
        /// Link
        /// </summary>
        public static readonly StructureTypeStandard
            Link = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Link", ElementBuilders.esao);

        /// <summary>
        /// Annotation
        /// </summary>
        public static readonly StructureTypeStandard
            Annot = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Annot", ElementBuilders.esap);

        /// <summary>
        /// Ruby.
        /// </summary>
        public static readonly StructureTypeStandard
            Ruby = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Ruby", ElementBuilders.esaq);

        /// <summary>
        /// Ruby base text.
        /// </summary>
        public static readonly StructureTypeStandard
            RB = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "RB", ElementBuilders.esar);

        /// <summary>
        /// Ruby annotation text.
        /// </summary>
        public static readonly StructureTypeStandard
            RT = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "RT", ElementBuilders.esas);

        /// <summary>
        /// Ruby punctuation.
        /// </summary>
        public static readonly StructureTypeStandard
            RP = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "RP", ElementBuilders.esat);

        /// <summary>
        /// Warichu.
        /// </summary>
        public static readonly StructureTypeStandard
            Warichu = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "Warichu", ElementBuilders.esau);

        /// <summary>
        /// Warichu text.
        /// </summary>
        public static readonly StructureTypeStandard
            WT = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "WT", ElementBuilders.esav);

        /// <summary>
        /// Warichu punctuation.
        /// </summary>
        public static readonly StructureTypeStandard
            WP = new StructureTypeStandard(StructureTypeCategory.InlineLevelElements, "WP", ElementBuilders.esaw);

        /// <summary>
        /// Figure
        /// </summary>
        public static readonly StructureTypeStandard
            Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Figure", ElementBuilders.esax);

        /// <summary>
        /// Formula.
        /// </summary>
        public static readonly StructureTypeStandard
            Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Formula", ElementBuilders.esay);

        /// <summary>
        /// Form.
        /// </summary>
        public static readonly StructureTypeStandard
            Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, "Form", ElementBuilders.esaz);

        /// <summary>
        /// Decides the baseline nesting rule in CanContain, for this type as a parent and also as a
        /// child.
        /// </summary>
        private readonly StructureTypeCategory category;
        /// <summary>
        /// The tag is both the dictionary key and the text returned by ToString and Tag.
        /// </summary>
        private readonly string tag;
        /// <summary>
        /// Holds the factory used by CreateElement. It is assigned only in the constructor, and a
        /// null value makes CreateElement throw.
        /// </summary>
        private ElementFactory creator;

        /// <summary>
        /// The constructor is private, so the dictionary only ever holds the instances declared as
        /// static fields in this class.
        /// </summary>
        private StructureTypeStandard(StructureTypeCategory category, string tag, ElementFactory creator)
        {
            this.category = category;
            this.tag = tag;
            this.creator = creator;
            // The indexer overwrites any earlier entry, so a repeated tag would map to the
            // instance declared last. The tags declared here are all distinct.
            map[tag] = this;
        }

        /// <summary>
        /// Tag of the Structure Element.
        /// </summary>
        public string Tag { get => tag; }

        /// <summary>
        /// Category of the Element type.
        /// </summary>
        public StructureTypeCategory Category { get => category; }

        /// <summary>
        /// Returns StructureTypeStandard which tag attribute is equal to <paramref name="tag" />.
        /// </summary>
        /// <param name="tag">String to convert.</param>
        /// <exception cref="System.InvalidCastException">
        /// Tag isn't included in the Standard Structure Types.
        /// </exception>
        public static explicit operator StructureTypeStandard(string tag)
        {
            // The dictionary uses the default string comparer, so the lookup is case-sensitive:
            // "H1" finds the heading instance but "h1" does not. A null tag makes TryGetValue
            // throw ArgumentNullException before this method's own exception is reached.
            if (map.TryGetValue(tag, out var type)) return type;
            
            // Any tag outside the declared set, such as a custom role name, ends up here, and the
            // exception carries no message.
            throw new InvalidCastException();
        }
        
        /// <inheritdoc />
        public override string ToString()
        {
            // Because the raw tag is returned, converting ToString() back through the explicit
            // operator yields the same instance.
            return tag;
        }

        /// <summary>
        /// The caller's context and source are passed through unchanged; the concrete element type
        /// is whatever the factory chosen at construction returns.
        /// </summary>
        internal Element CreateElement(ElementContext pdfLs, ElementSource settings)
        {
            // This branch runs for every instance whose constructor was given a non-null factory.
            if (creator != null) return creator(pdfLs, settings);

            // Reached only when the factory is null. The message uses Tag so the failing type can
            // be identified.
            throw new NotImplementedException($"You can't create element of type '{Tag}' because it is not a Standard Structure Element Type.");
        }

        /// <summary>
        /// Instances are unique and the class defines no equality operator, so every == below
        /// compares references. Each later step either overwrites result outright or sets it only
        /// in one direction, so the order of the three stages matters.
        /// </summary>
        internal bool CanContain(StructureTypeStandard child)
        {
            // The default of true also covers any category that none of the branches below
            // matches.
            bool result = true;
            // Stage one: the category rule. Each parent category accepts children of the same
            // level or lower, and illustrations accept only illustrations.
            if (this.category == StructureTypeCategory.GroupingElements)
            {
                // Grouping parents accept a child of any category, for example a Sect inside a
                // Document or a P inside a Div.
                result = true;
            }
            else if(this.category == StructureTypeCategory.BlockLevelElements)
            {
                // Block parents reject only grouping children: P can hold Span or Figure, but not
                // Div.
                if (child.category == StructureTypeCategory.GroupingElements)
                    result = false;
            }
            else if(this.category == StructureTypeCategory.InlineLevelElements)
            {
                // Inline parents accept only inline or illustration children: Span can hold Link
                // or Figure, but not P.
                if (child.category == StructureTypeCategory.GroupingElements || child.category == StructureTypeCategory.BlockLevelElements)
                    result = false;
            }
            else if(this.category == StructureTypeCategory.IllustrationElements)
            {
                // Illustration parents accept only other illustrations: Figure can hold Formula,
                // but not Span.
                if (child.category != StructureTypeCategory.IllustrationElements)
                    result = false;
            }

            // Stage two: structural types replace the category result entirely rather than
            // narrowing it. L is a block type, yet it accepts only LI, so even a Span is refused.
            if (this == L)
            {
                // For example, L containing P gives false here, even though stage one allowed it.
                result = child == LI;
            }
            else if (this == LI)
            {
                // A list item may hold only a label and a body. Anything else, including Caption,
                // stays false unless the final stage applies.
                result = child == Lbl || child == LBody;
            }
            else if (this == Table)
            {
                // Caption is not in this list, so Table with Caption is false at this point and
                // depends on the final stage.
                result = child == THead || child == TBody || child == TFoot
                    || child == TR;
            }
            else if (this == THead || this == TBody || this == TFoot)
            {
                // Row groups accept rows only; a TH or TD placed directly under TBody is refused.
                result = child == TR;
            }
            else if(this == TR)
            {
                // Rows accept only header and data cells. The cells fall back to the block rule in
                // stage one, so TD can hold P but not Div.
                result = child == TH || child == TD;
            }

            // Stage three runs last so it can re-enable Caption after the earlier stages rejected
            // it. Trace for Table containing Caption: stage one gives false (block parent,
            // grouping child), stage two keeps it false, and this check sets it to true.
            if (child == Caption)
            {
                // The check only ever sets true. Caption under LI or P keeps whatever the earlier
                // stages decided: false for both, since LI's override excludes it and a block
                // parent rejects grouping children.
                if (this.category == StructureTypeCategory.IllustrationElements || this == Table || this == L)
                    result = true;
            }

            // Some grouping pairs stay true throughout, for example Document containing Caption or
            // Part containing Table.
            return result;
        }

        /// <summary>
        /// The signature every factory passed to the constructor must match; CreateElement calls it
        /// with the same two arguments it receives.
        /// </summary>
        internal delegate Element ElementFactory(ElementContext pdfLs, ElementSource settings);
    }
}
