/*
 * Sets up the standard structure types as single static instances, each pairing a tag string with
 * a StructureTypeCategory and a factory delegate, and registers each one by tag in a shared
 * dictionary as it is constructed. The explicit cast maps a tag string back to its instance.
 * CreateElement builds an Element for a PDF object by invoking that type's factory. CanContain
 * decides whether one standard type may sit inside another, first from the two categories and then
 * from type-specific rules. No equality operator is defined, so every comparison is by reference,
 * which works because each type exists exactly once.
 */
namespace DraneZo.LogicalStructure
{
    public sealed class StructureTypeStandard
    {
        private StructureTypeStandard(StructureTypeCategory category, string tag, StructureTypeStandard.ElementFactory factory)
        {
            this.category = category;
            this.tag = tag;
            this.factory = factory;
            // The dictionary is keyed by tag; if two instances shared a tag, the cast would return
            // the one constructed later.
            StructureTypeStandard.standards[this.tag] = this;
        }

        /// <summary>
        /// This must stay above the static instances: static field initializers run in text order,
        /// so the dictionary has to exist before the first constructor below writes to it, or
        /// registration would fail with a null reference.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, StructureTypeStandard> standards = new System.Collections.Generic.Dictionary<string, StructureTypeStandard>();

        /// <summary>
        /// Reading StructureTypeCategory.GroupingElements here triggers that class's static
        /// initialization, so the category instances exist before any standard stores one. From
        /// here through Private, every type is in GroupingElements, which CanContain lets hold any
        /// child unless a type-specific rule says otherwise.
        /// </summary>
        public static readonly StructureTypeStandard Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1298024398), new StructureTypeStandard.ElementFactory(ElementFactories.eahk));

        public static readonly StructureTypeStandard Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297492754), new StructureTypeStandard.ElementFactory(ElementFactories.eahl));

        public static readonly StructureTypeStandard Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297492747), new StructureTypeStandard.ElementFactory(ElementFactories.eahm));

        public static readonly StructureTypeStandard Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297492797), new StructureTypeStandard.ElementFactory(ElementFactories.eahn));

        public static readonly StructureTypeStandard Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297755014), new StructureTypeStandard.ElementFactory(ElementFactories.eaho));

        public static readonly StructureTypeStandard BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297492786), new StructureTypeStandard.ElementFactory(ElementFactories.eahp));

        public static readonly StructureTypeStandard Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297744402), new StructureTypeStandard.ElementFactory(ElementFactories.eahq));

        public static readonly StructureTypeStandard TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297492769), new StructureTypeStandard.ElementFactory(ElementFactories.eahr));

        public static readonly StructureTypeStandard TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297330157), new StructureTypeStandard.ElementFactory(ElementFactories.eahs));

        public static readonly StructureTypeStandard Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297342484), new StructureTypeStandard.ElementFactory(ElementFactories.eaht));

        public static readonly StructureTypeStandard NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297326116), new StructureTypeStandard.ElementFactory(ElementFactories.eahu));

        public static readonly StructureTypeStandard Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringDecoder.cnxq(-1297629253), new StructureTypeStandard.ElementFactory(ElementFactories.eahv));

        /// <summary>
        /// From P through TD the category is BLSEs. In CanContain these refuse GroupingElements
        /// children before any type-specific rule is applied.
        /// </summary>
        public static readonly StructureTypeStandard P = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297754905), new StructureTypeStandard.ElementFactory(ElementFactories.eahw));

        public static readonly StructureTypeStandard H = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297639611), new StructureTypeStandard.ElementFactory(ElementFactories.eahx));

        public static readonly StructureTypeStandard H1 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298038472), new StructureTypeStandard.ElementFactory(ElementFactories.eahz));

        public static readonly StructureTypeStandard H2 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297712882), new StructureTypeStandard.ElementFactory(ElementFactories.eaia));

        public static readonly StructureTypeStandard H3 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298088856), new StructureTypeStandard.ElementFactory(ElementFactories.eaib));

        public static readonly StructureTypeStandard H4 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298088847), new StructureTypeStandard.ElementFactory(ElementFactories.eaic));

        public static readonly StructureTypeStandard H5 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298088834), new StructureTypeStandard.ElementFactory(ElementFactories.eaid));

        public static readonly StructureTypeStandard H6 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298088889), new StructureTypeStandard.ElementFactory(ElementFactories.eaie));

        public static readonly StructureTypeStandard L = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297639587), new StructureTypeStandard.ElementFactory(ElementFactories.eaif));

        public static readonly StructureTypeStandard LI = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297714129), new StructureTypeStandard.ElementFactory(ElementFactories.eaig));

        public static readonly StructureTypeStandard Lbl = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297322155), new StructureTypeStandard.ElementFactory(ElementFactories.eaih));

        public static readonly StructureTypeStandard LBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297322205), new StructureTypeStandard.ElementFactory(ElementFactories.eaii));

        public static readonly StructureTypeStandard Table = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297754967), new StructureTypeStandard.ElementFactory(ElementFactories.eaij));

        public static readonly StructureTypeStandard THead = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297337035), new StructureTypeStandard.ElementFactory(ElementFactories.eaik));

        public static readonly StructureTypeStandard TBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297337047), new StructureTypeStandard.ElementFactory(ElementFactories.eail));

        public static readonly StructureTypeStandard TFoot = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1297337087), new StructureTypeStandard.ElementFactory(ElementFactories.eaim));

        public static readonly StructureTypeStandard TR = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298038477), new StructureTypeStandard.ElementFactory(ElementFactories.eain));

        public static readonly StructureTypeStandard TH = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298038486), new StructureTypeStandard.ElementFactory(ElementFactories.eaio));

        public static readonly StructureTypeStandard TD = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringDecoder.cnxq(-1298038435), new StructureTypeStandard.ElementFactory(ElementFactories.eaip));

        /// <summary>
        /// From Span through WP the category is ILSEs. In CanContain these refuse both
        /// GroupingElements and BLSEs children, so a P inside a Span is rejected.
        /// </summary>
        public static readonly StructureTypeStandard Span = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297754927), new StructureTypeStandard.ElementFactory(ElementFactories.eaiq));

        public static readonly StructureTypeStandard Quote = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297803790), new StructureTypeStandard.ElementFactory(ElementFactories.eair));

        public static readonly StructureTypeStandard Note = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297267305), new StructureTypeStandard.ElementFactory(ElementFactories.eais));

        public static readonly StructureTypeStandard Reference = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297117216), new StructureTypeStandard.ElementFactory(ElementFactories.eait));

        public static readonly StructureTypeStandard BibEntry = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297323781), new StructureTypeStandard.ElementFactory(ElementFactories.eaiu));

        public static readonly StructureTypeStandard Code = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297716486), new StructureTypeStandard.ElementFactory(ElementFactories.eaiv));

        public static readonly StructureTypeStandard Link = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297754884), new StructureTypeStandard.ElementFactory(ElementFactories.eaiw));

        public static readonly StructureTypeStandard Annot = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297278160), new StructureTypeStandard.ElementFactory(ElementFactories.eaix));

        public static readonly StructureTypeStandard Ruby = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297492827), new StructureTypeStandard.ElementFactory(ElementFactories.eaiy));

        public static readonly StructureTypeStandard RB = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297492816), new StructureTypeStandard.ElementFactory(ElementFactories.eaiz));

        public static readonly StructureTypeStandard RT = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297223721), new StructureTypeStandard.ElementFactory(ElementFactories.eaja));

        public static readonly StructureTypeStandard RP = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297492807), new StructureTypeStandard.ElementFactory(ElementFactories.eajb));

        public static readonly StructureTypeStandard Warichu = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297492858), new StructureTypeStandard.ElementFactory(ElementFactories.eajc));

        public static readonly StructureTypeStandard WT = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297492848), new StructureTypeStandard.ElementFactory(ElementFactories.eajd));

        public static readonly StructureTypeStandard WP = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringDecoder.cnxq(-1297280133), new StructureTypeStandard.ElementFactory(ElementFactories.eaje));

        /// <summary>
        /// The three IllustrationElements types accept only other IllustrationElements types as
        /// children, apart from the Caption exception at the end of CanContain.
        /// </summary>
        public static readonly StructureTypeStandard Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, StringDecoder.cnxq(-1297322800), new StructureTypeStandard.ElementFactory(ElementFactories.eajf));

        public static readonly StructureTypeStandard Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, StringDecoder.cnxq(-1297322787), new StructureTypeStandard.ElementFactory(ElementFactories.eajg));

        public static readonly StructureTypeStandard Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, StringDecoder.cnxq(-1297980377), new StructureTypeStandard.ElementFactory(ElementFactories.eajh));

        private readonly StructureTypeCategory category;

        private readonly string tag;

        /// <summary>
        /// This field is not readonly, but it is private in a sealed, non-partial class, and only
        /// the constructor assigns it. CreateElement still checks it for null before the call.
        /// </summary>
        private StructureTypeStandard.ElementFactory factory;

        /// <summary>
        /// The tag is the key under which the instance is registered, so passing it to the explicit
        /// cast returns this same instance.
        /// </summary>
        public string Tag
        {
            get
            {
                return this.tag;
            }
        }

        public StructureTypeCategory Category
        {
            get
            {
                return this.category;
            }
        }

        /// <summary>
        /// An unknown tag throws InvalidCastException rather than returning null. A null tag makes
        /// Dictionary.TryGetValue throw ArgumentNullException before that check is reached.
        /// </summary>
        public static explicit operator StructureTypeStandard(string tag)
        {
            StructureTypeStandard result;
            if (!StructureTypeStandard.standards.TryGetValue(tag, out result))
            {
                throw new System.InvalidCastException();
            }
            return result;
        }

        /// <summary>
        /// Returns the tag, so the cast and ToString round-trip for any registered instance as long
        /// as tags are distinct.
        /// </summary>
        public override string ToString()
        {
            return this.tag;
        }

        /// <summary>
        /// Hands construction to the factory chosen when the instance was registered, passing the
        /// context and PDF object straight through. Whatever the factory returns or throws reaches
        /// the caller unchanged.
        /// </summary>
        internal Element CreateElement(ElementContext context, IPdfObject obj)
        {
            // A missing factory becomes a NotImplementedException naming the tag, rather than a
            // NullReferenceException from invoking a null delegate.
            if (this.factory == null)
            {
                throw new System.NotImplementedException("StructureElement creation for standard type " + this.Tag + " is not implemented");
            }
            return this.factory(context, obj);
        }

        /// <summary>
        /// Works in two stages. A default comes from the parent's and child's categories, then
        /// type-specific rules replace that default outright rather than narrowing it. The checks
        /// are separate if statements, so the last one that matches decides, and reordering them
        /// changes the result.
        /// </summary>
        internal bool CanContain(StructureTypeStandard child)
        {
            // Starting at true means a GroupingElements parent accepts any child, because none of
            // the category branches below applies to it. For example, P, Span or Figure under Sect
            // all stay true.
            bool result = true;
            if (this.category != StructureTypeCategory.GroupingElements)
            {
                // A BLSEs parent refuses only GroupingElements children. For example, P under H1
                // stays true because both are BLSEs, but Sect under P becomes false.
                if (this.category == StructureTypeCategory.BLSEs)
                {
                    if (child.category == StructureTypeCategory.GroupingElements)
                    {
                        result = false;
                    }
                }
                else if (this.category == StructureTypeCategory.ILSEs)
                {
                    // An ILSEs parent accepts only ILSEs and IllustrationElements children. Link
                    // under Span is true, Figure under Span is true, and P under Span is false.
                    if (child.category == StructureTypeCategory.GroupingElements || child.category == StructureTypeCategory.BLSEs)
                    {
                        result = false;
                    }
                }
                else if (this.category == StructureTypeCategory.IllustrationElements && child.category != StructureTypeCategory.IllustrationElements)
                {
                    result = false;
                }
            }
            // From here on, the overrides ignore the category result. Span under L would pass the
            // BLSEs check, yet L accepts only LI, so the result becomes false.
            if (this == StructureTypeStandard.L)
            {
                result = (child == StructureTypeStandard.LI);
            }
            // LI accepts only Lbl and LBody; a P placed directly in LI is refused.
            if (this == StructureTypeStandard.LI)
            {
                result = (child == StructureTypeStandard.Lbl || child == StructureTypeStandard.LBody);
            }
            // Table accepts only THead, TBody, TFoot or TR. A TD directly under Table is false
            // even though both are BLSEs, because this assignment replaces the earlier true.
            if (this == StructureTypeStandard.Table)
            {
                result = (child == StructureTypeStandard.THead || child == StructureTypeStandard.TBody || child == StructureTypeStandard.TFoot || child == StructureTypeStandard.TR);
            }
            // The three row-group types accept only TR, so a TH placed directly in TBody is false.
            if (this == StructureTypeStandard.THead || this == StructureTypeStandard.TBody || this == StructureTypeStandard.TFoot)
            {
                result = (child == StructureTypeStandard.TR);
            }
            // TR accepts only TH and TD, which keeps a row's children to cells.
            if (this == StructureTypeStandard.TR)
            {
                result = (child == StructureTypeStandard.TH || child == StructureTypeStandard.TD);
            }
            // This check comes last so that it overrides everything above. Caption is a
            // GroupingElements type. Under Table, the BLSEs rule refuses it and the Table rule
            // refuses it again, then this line allows it. Under Figure, the IllustrationElements
            // rule refuses it and this line allows it. Under P, it stays false.
            if (child == StructureTypeStandard.Caption && (this.category == StructureTypeCategory.IllustrationElements || this == StructureTypeStandard.Table || this == StructureTypeStandard.L))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Every factory must match this signature, taking the element context and the PDF object
        /// and returning the new Element. Each static instance above wraps one ElementFactories
        /// method in it.
        /// </summary>
        internal delegate Element ElementFactory(ElementContext context, IPdfObject obj);
    }
}
