using System;
using System.Collections.Generic;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents category of standard structure type according to
    /// 14.8.4 Standard Structure Types, PDF32000:2008
    /// </summary>
    public sealed class StructureTypeCategory
    {
        /// <summary>
        /// Static initializers run in textual order, so this registry must stay declared above the
        /// category instances. Each private constructor adds itself here, and if the declaration
        /// moved below them the constructors would find the dictionary still null.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeCategory> internalAllCategories = new Dictionary<string, StructureTypeCategory>();

        private readonly string internalValue;
        private readonly string internalDescription;

        private StructureTypeCategory(string value, string description)
        {
            internalValue = value;
            internalDescription = description;
            // This is an indexer assignment, so a repeated value replaces the earlier entry
            // instead of throwing, and the explicit cast then returns the later instance.
            internalAllCategories[internalValue] = this;
        }

        /// <summary>
        /// Standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeCategory GroupingElements = new StructureTypeCategory("GroupingElements", "Standard structure types for grouping elements");

        /// <summary>
        /// Standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeCategory BLSEs = new StructureTypeCategory("BLSEs", "Standard structure types for block-level structure elements (BLSEs)");

        /// <summary>
        /// Standard structure types for inline-level structure elements (ILSEs)
        /// </summary>
        public static readonly StructureTypeCategory ILSEs = new StructureTypeCategory("ILSEs", "Standard structure types for inline-level structure elements (ILSEs)");

        /// <summary>
        /// Standard structure types for illustration elements.
        /// </summary>
        public static readonly StructureTypeCategory IllustrationElements = new StructureTypeCategory("IllustrationElements", "Standard structure types for illustration elements");

        /// <summary>
        /// Looks up the exact, case-sensitive value given to the constructor. For example, "BLSEs"
        /// returns BLSEs while "blses" throws InvalidCastException. A null name makes TryGetValue
        /// throw ArgumentNullException.
        /// </summary>
        public static explicit operator StructureTypeCategory(string name)
        {
            if (internalAllCategories.TryGetValue(name, out var value))
                return value;
            throw new InvalidCastException();
        }

        /// <summary>
        /// Returns value of converted StructureTypeCategory to string.
        /// </summary>
        /// <returns>Value converted to string.</returns>
        public override string ToString() => internalValue;
    }

    /// <summary>
    /// Enumerates all standard structure types.
    /// </summary>
    public sealed class StructureTypeStandard
    {
        /// <summary>
        /// Must stay above the static type fields for the same initialization-order reason as the
        /// category registry. It is keyed by tag and backs the explicit string cast.
        /// </summary>
        private static readonly Dictionary<string, StructureTypeStandard> internalTags = new Dictionary<string, StructureTypeStandard>();

        private readonly StructureTypeCategory internalCategory;
        private readonly string internalName;
        private ElementBuilder internalFactory;

        /// <summary>
        /// Each instance is a singleton registered under its name, which is why CanContain can
        /// compare types with == by reference.
        /// </summary>
        private StructureTypeStandard(StructureTypeCategory category, string name, ElementBuilder factory)
        {
            internalCategory = category;
            internalName = name;
            internalFactory = factory;
            // The tags declared below are all distinct. A repeated tag would replace the earlier
            // entry in the lookup without any error.
            internalTags[internalName] = this;
        }

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, "Document", StructureElementFactories.CreateDocument);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Part), StructureElementFactories.CreatePart);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Art), StructureElementFactories.CreateArt);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Sect), StructureElementFactories.CreateSect);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Div), StructureElementFactories.CreateDiv);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(BlockQuote), StructureElementFactories.CreateBlockQuote);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Caption), StructureElementFactories.CreateCaption);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(TOC), StructureElementFactories.CreateTOC);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(TOCI), StructureElementFactories.CreateTOCI);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Index), StructureElementFactories.CreateIndex);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(NonStruct), StructureElementFactories.CreateNonStruct);

        /// <summary>
        /// For representing a standard structure types for grouping elements.
        /// </summary>
        public static readonly StructureTypeStandard Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, nameof(Private), StructureElementFactories.CreatePrivate);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard P = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(P), StructureElementFactories.CreateP);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H), StructureElementFactories.CreateH);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H1 = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H1), StructureElementFactories.CreateH1);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H2 = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H2), StructureElementFactories.CreateH2);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H3 = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H3), StructureElementFactories.CreateH3);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H4 = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H4), StructureElementFactories.CreateH4);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H5 = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H5), StructureElementFactories.CreateH5);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard H6 = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(H6), StructureElementFactories.CreateH6);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard L = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(L), StructureElementFactories.CreateL);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard LI = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(LI), StructureElementFactories.CreateLI);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard Lbl = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(Lbl), StructureElementFactories.CreateLbl);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard LBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(LBody), StructureElementFactories.CreateLBody);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard Table = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(Table), StructureElementFactories.CreateTable);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard THead = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(THead), StructureElementFactories.CreateTHead);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard TBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(TBody), StructureElementFactories.CreateTBody);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard TFoot = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(TFoot), StructureElementFactories.CreateTFoot);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard TR = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(TR), StructureElementFactories.CreateTR);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard TH = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(TH), StructureElementFactories.CreateTH);

        /// <summary>
        /// For representing a standard structure types for block-level structure elements (BLSEs).
        /// </summary>
        public static readonly StructureTypeStandard TD = new StructureTypeStandard(StructureTypeCategory.BLSEs, nameof(TD), StructureElementFactories.CreateTD);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Span = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Span), StructureElementFactories.CreateSpan);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Quote = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Quote), StructureElementFactories.CreateQuote);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Note = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Note), StructureElementFactories.CreateNote);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Reference = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Reference), StructureElementFactories.CreateReference);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard BibEntry = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(BibEntry), StructureElementFactories.CreateBibEntry);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Code = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Code), StructureElementFactories.CreateCode);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Link = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Link), StructureElementFactories.CreateLink);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Annot = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Annot), StructureElementFactories.CreateAnnot);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Ruby = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Ruby), StructureElementFactories.CreateRuby);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard RB = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(RB), StructureElementFactories.CreateRB);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard RT = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(RT), StructureElementFactories.CreateRT);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard RP = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(RP), StructureElementFactories.CreateRP);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard Warichu = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(Warichu), StructureElementFactories.CreateWarichu);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard WT = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(WT), StructureElementFactories.CreateWT);

        /// <summary>
        /// For representing a standard structure types for inline-level structure elements (ILSEs).
        /// </summary>
        public static readonly StructureTypeStandard WP = new StructureTypeStandard(StructureTypeCategory.ILSEs, nameof(WP), StructureElementFactories.CreateWP);

        /// <summary>
        /// For representing a standard structure types for illustration elements.
        /// </summary>
        public static readonly StructureTypeStandard Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, nameof(Figure), StructureElementFactories.CreateFigure);

        /// <summary>
        /// For representing a standard structure types for illustration elements.
        /// </summary>
        public static readonly StructureTypeStandard Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, nameof(Formula), StructureElementFactories.CreateFormula);

        /// <summary>
        /// For representing a standard structure types for illustration elements.
        /// </summary>
        public static readonly StructureTypeStandard Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, nameof(Form), StructureElementFactories.CreateForm);

        /// <summary>
        /// Returns string representation of structure type.
        /// </summary>
        public string Tag => internalName;

        public StructureTypeCategory Category => internalCategory;

        /// <summary>
        /// Looks up the exact, case-sensitive tag. For example, "H1" returns H1 and "h1" throws
        /// InvalidCastException. A null tag makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public static explicit operator StructureTypeStandard(string tag)
        {
            if (internalTags.TryGetValue(tag, out StructureTypeStandard value))
                return value;
            throw new InvalidCastException();
        }

        /// <summary>
        /// Performs a type conversion from StructureTypeStandard to string.
        /// </summary>
        /// <returns>Returns string representation of structure type.</returns>
        public override string ToString() => internalName;

        /// <summary>
        /// Hands off to the builder given at registration. A type registered without one fails here
        /// with a NotImplementedException that names its tag.
        /// </summary>
        internal Element CreateElement(ElementContext2 containingDoc, IStyleContext2 tagState)
        {
            if (internalFactory == null)
                throw new NotImplementedException($"Creation of structures of type '{Tag}' is not implemented yet.");
            return internalFactory(containingDoc, tagState);
        }

        /// <summary>
        /// Decides whether this type accepts containerType. The category rules run first, then the
        /// per-type rules, and any failing rule returns false at once. Example: P.CanContain(Sect)
        /// is false because a BLSE rejects grouping elements, while TR.CanContain(TD) is true.
        /// </summary>
        internal bool CanContain(StructureTypeStandard containerType)
        {
            bool flag = true;
            // A Caption is allowed in a Table, a list or an illustration element, before the other rules.
            if (containerType == Caption && (internalCategory == StructureTypeCategory.IllustrationElements || this == Table || this == L))
                return true;
            // Grouping elements have no category restriction. A BLSE rejects grouping elements, an
            // ILSE rejects both grouping elements and BLSEs, and an illustration element accepts
            // only other illustration elements.
            if (internalCategory != StructureTypeCategory.GroupingElements)
            {
                if (internalCategory == StructureTypeCategory.BLSEs)
                {
                    if (containerType.internalCategory == StructureTypeCategory.GroupingElements)
                        return false;
                }
                else if (internalCategory == StructureTypeCategory.ILSEs)
                {
                    if (containerType.internalCategory == StructureTypeCategory.GroupingElements || containerType.internalCategory == StructureTypeCategory.BLSEs)
                        return false;
                }
                else if (internalCategory == StructureTypeCategory.IllustrationElements && containerType.internalCategory != StructureTypeCategory.IllustrationElements)
                    return false;
            }
            // L accepts only LI, and LI accepts only Lbl, LBody or Link. These rules run after the
            // category check, so each pair must pass that too. Link is an ILSE but still passes,
            // because LI is a BLSE.
            if (this == L && containerType != LI)
                return false;
            if (this == LI && containerType != Lbl && containerType != LBody && containerType != Link)
                return false;
            // TOC accepts only TOCI, and TOCI rejects both TOC and TOCI. The rule after that lets
            // only Document accept a TOC. Example: Document.CanContain(TOC) is true and
            // Sect.CanContain(TOC) is false.
            if (this == TOC && containerType != TOCI)
                return false;
            if (this == TOCI)
            {
                if (containerType == TOC || containerType == TOCI)
                    return false;
            }
            if (this != Document && containerType == TOC)
                return false;
            // Table accepts only THead, TBody, TFoot or TR. Those three sections accept only TR,
            // and TR accepts only TH or TD. Each block returns false when its test fails. Example:
            // Table.CanContain(TD) is false.
            if (this == Table)
            {
                flag = containerType == THead || containerType == TBody || containerType == TFoot || containerType == TR;
                if (!flag)
                    return false;
            }
            if (this == THead || this == TBody || this == TFoot)
            {
                flag = containerType == TR;
                if (!flag)
                    return false;
            }
            if (this == TR)
            {
                flag = containerType == TH || containerType == TD;
                if (!flag)
                    return false;
            }
            if (containerType == Caption)
            {
                if (internalCategory == StructureTypeCategory.IllustrationElements || this == Table || this == L)
                    flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Every factory in StructureElementFactories must match this signature to be passed to the
        /// constructor.
        /// </summary>
        internal delegate Element ElementBuilder(ElementContext2 context, IStyleContext2 styleContext);
    }

    /// <summary>
    /// This class represents table of contents element of pdf document.
    /// </summary>
    public sealed class TOCElement : GroupingElement
    {
        /// <summary>
        /// Set by LinkTocPageTitleToHeaderElement and checked by Validate. It stays null until a
        /// title is linked.
        /// </summary>
        private HeaderElement internalReferencedTitleElement;

        /// <summary>
        /// Maps levels 1 to 6 to "H1" through "H6" and any other level to "H". Every segment of
        /// regs with a negative source offset gets that key and one shared id, which is drawn and
        /// reserved on first use. Returns the id, or -1 when regs is null, has no segments, or has
        /// none with a negative offset.
        /// </summary>
        private int linkRegionBlocks(DraneZo.Text.TextFragment regs, int level)
        {
            int referenceId = -1;
            string str = null;
            switch (level)
            {
                case 1:
                    str = "H1";
                    break;
                case 2:
                    str = "H2";
                    break;
                case 3:
                    str = "H3";
                    break;
                case 4:
                    str = "H4";
                    break;
                case 5:
                    str = "H5";
                    break;
                case 6:
                    str = "H6";
                    break;
                default:
                    str = "H";
                    break;
            }
            if (regs != null)
            {
                foreach (DraneZo.Text.TextSegment segment in regs.Segments)
                {
                    // A negative offset marks a segment not yet linked. Segments stamped with a
                    // non-negative id are skipped on a later call, which then returns -1 and adds
                    // no second header link.
                    if (segment.GetSourceOffset() < 0)
                    {
                        if (referenceId < 0)
                        {
                            referenceId = GetTaggedContext().GetIdAllocator().Next();
                            GetTaggedContext().GetIdAllocator().Reserve(referenceId);
                        }
                        segment.SetSourceOffset(referenceId);
                        segment.SetOriginalKey(str);
                    }
                }
            }
            return referenceId;
        }

        /// <summary>
        /// Links title-entry in TOC for the certain page to the certain header element. <see cref="TOCInfo.Title"/>
        /// </summary>
        /// <param name="tocPage">A page whose title entry is to be linked</param>
        /// <param name="tocTitleHeader">Header element to link title-entry with</param>
        /// <exception cref="ArgumentException">tocPage == null || tocTitleHeader == null || tocPage.TocInfo == null</exception>
        /// <exception cref="TOCpageHasNoTitleException">tocPage.TocInfo.Title == null</exception>
        public void LinkTocPageTitleToHeaderElement(Page tocPage, HeaderElement tocTitleHeader)
        {
            // Arguments are checked before any segment is stamped, so a rejected call changes
            // nothing. Null arguments raise ArgumentException rather than ArgumentNullException,
            // and a missing title raises TOCpageHasNoTitleException.
            if (tocPage == null)
                throw new ArgumentException(string.Format("'{0}' argument cannot be null", "tocPage"));
            if (tocPage.TocInfo == null)
                throw new ArgumentException(string.Format("'{0}' argument cannot be null", "tocPage.TocInfo"));
            if (tocTitleHeader == null)
                throw new ArgumentException(string.Format("'{0}' argument cannot be null", "tocTitleHeader"));
            if (tocPage.TocInfo.Title == null)
                throw new TOCpageHasNoTitleException("TOCpage has no title-element.");
            int num = linkRegionBlocks(tocPage.TocInfo.Title, tocTitleHeader.Level);
            // The link map is created the first time it is needed.
            if (tocPage.TocState.HeaderLinks == null)
                tocPage.TocState.HeaderLinks = new Dictionary<int, OperatorVisitor>();
            // Only a stamped id gets an entry. Dictionary.Add throws ArgumentException if that id
            // is already a key.
            if (num >= 0)
                tocPage.TocState.HeaderLinks.Add(num, new TocHeaderEntry(tocTitleHeader));
            // Stored even when nothing was stamped, and a later call replaces it. Validate checks
            // whichever header was stored last.
            internalReferencedTitleElement = tocTitleHeader;
        }

        internal override void Validate()
        {
            // Fails validation when the linked header holds any MCRElement that
            // FindElements(false) returns. This check runs before base.Validate, so the base
            // checks are skipped when it throws.
            if (internalReferencedTitleElement != null && internalReferencedTitleElement.FindElements<MCRElement>(false).Count > 0)
                throw new HeaderElementTextConflictException("Cannot link TOC page with header element, becouse this header element cannot be restructured.");
            base.Validate();
        }
    }

    /// <summary>
    /// Represents a table of contents item (TOCI) element in a PDF document.
    /// </summary>
    public sealed class TOCIElement : GroupingElement, IStructureElementSource
    {
        /// <summary>
        /// Adds a link to a given structure element.
        /// </summary>
        /// <param name="referencedStructureElement">StructureElement that is used for add a reference link.</param>
        public void AddRef(StructureElement referencedStructureElement)
        {
            // Registers this item as the source of a reference to referencedStructureElement. The
            // target is passed on without a null check here.
            ReferenceRegistry.AddReference(this, referencedStructureElement);
        }

        /// <summary>
        /// This is an explicit implementation, so it is reachable only through the interface, and
        /// it returns the item itself.
        /// </summary>
        StructureElement IStructureElementSource.GetStructureElement() => this;
    }
}
