/*
 * Defines the standard structure types as singleton instances, each tying a tag string to one of
 * the four categories and to a factory delegate that builds the matching Element. The static
 * constructor creates every instance, and each constructor call registers it by tag, so an
 * explicit cast from a string returns the shared instance. CreateElement dispatches through the
 * stored factory. CanContain decides nesting in stages: a category rule comes first, fixed rules
 * for list and table types then replace it, and a final Caption rule can reopen the result.
 * Because instances are unique, all comparisons use reference equality.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.LogicalStructure
{
	public sealed class StructureTypeStandard
	{
		/// <summary>
		/// Signature shared by the FactoryRegistry methods; it receives the parent context and the
		/// parent element and returns the new Element.
		/// </summary>
		internal delegate Element ElementFactory(ParentContext document, IPdfElement parent);

		/// <summary>
		/// Drives the first stage of CanContain.
		/// </summary>
		private readonly StructureTypeCategory category;

		/// <summary>
		/// The tag string; it is the mapping key and what both Tag and ToString return.
		/// </summary>
		private readonly string standard;

		/// <summary>
		/// Invoked by CreateElement; assigned only in the constructor.
		/// </summary>
		private ElementFactory createElement;

		/// <summary>
		/// Maps each tag string to its instance; filled only from the private constructor during
		/// static construction.
		/// </summary>
		private static readonly Dictionary<string, StructureTypeStandard> mapping;

		public static readonly StructureTypeStandard Document;

		public static readonly StructureTypeStandard Part;

		public static readonly StructureTypeStandard Art;

		public static readonly StructureTypeStandard Sect;

		public static readonly StructureTypeStandard Div;

		public static readonly StructureTypeStandard BlockQuote;

		public static readonly StructureTypeStandard Caption;

		public static readonly StructureTypeStandard TOC;

		public static readonly StructureTypeStandard TOCI;

		public static readonly StructureTypeStandard Index;

		public static readonly StructureTypeStandard NonStruct;

		public static readonly StructureTypeStandard Private;

		public static readonly StructureTypeStandard P;

		public static readonly StructureTypeStandard H;

		public static readonly StructureTypeStandard H1;

		public static readonly StructureTypeStandard H2;

		public static readonly StructureTypeStandard H3;

		public static readonly StructureTypeStandard H4;

		public static readonly StructureTypeStandard H5;

		public static readonly StructureTypeStandard H6;

		public static readonly StructureTypeStandard L;

		public static readonly StructureTypeStandard LI;

		public static readonly StructureTypeStandard Lbl;

		public static readonly StructureTypeStandard LBody;

		public static readonly StructureTypeStandard Table;

		public static readonly StructureTypeStandard THead;

		public static readonly StructureTypeStandard TBody;

		public static readonly StructureTypeStandard TFoot;

		public static readonly StructureTypeStandard TR;

		public static readonly StructureTypeStandard TH;

		public static readonly StructureTypeStandard TD;

		public static readonly StructureTypeStandard Span;

		public static readonly StructureTypeStandard Quote;

		public static readonly StructureTypeStandard Note;

		public static readonly StructureTypeStandard Reference;

		public static readonly StructureTypeStandard BibEntry;

		public static readonly StructureTypeStandard Code;

		public static readonly StructureTypeStandard Link;

		public static readonly StructureTypeStandard Annot;

		public static readonly StructureTypeStandard Ruby;

		public static readonly StructureTypeStandard RB;

		public static readonly StructureTypeStandard RT;

		public static readonly StructureTypeStandard RP;

		public static readonly StructureTypeStandard Warichu;

		public static readonly StructureTypeStandard WT;

		public static readonly StructureTypeStandard WP;

		public static readonly StructureTypeStandard Figure;

		public static readonly StructureTypeStandard Formula;

		public static readonly StructureTypeStandard Form;

		public string Tag => standard;

		public StructureTypeCategory Category => category;

		/// <summary>
		/// Private, so only the static constructor creates instances.
		/// </summary>
		private StructureTypeStandard(StructureTypeCategory category, string standard, ElementFactory ce)
		{
			this.category = category;
			this.standard = standard;
			createElement = ce;
			// Registration happens here, so mapping must exist before the first instance is built;
			// the static constructor creates it first.
			mapping[this.standard] = this;
		}

		static StructureTypeStandard()
		{
			mapping = new Dictionary<string, StructureTypeStandard>();
			// Reading StructureTypeCategory.GroupingElements here runs that class's static
			// constructor first, so the category instances exist before any type refers to them.
			Document = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696030589), new ElementFactory(FactoryRegistry.CreateDocument));
			Part = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696533613), new ElementFactory(FactoryRegistry.CreatePart));
			Art = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696533626), new ElementFactory(FactoryRegistry.CreateArt));
			Sect = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696533512), new ElementFactory(FactoryRegistry.CreateSect));
			Div = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1695759793), new ElementFactory(FactoryRegistry.CreateDiv));
			BlockQuote = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696533517), new ElementFactory(FactoryRegistry.CreateBlockQuote));
			Caption = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1695749157), new ElementFactory(FactoryRegistry.CreateCaption));
			TOC = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696533540), new ElementFactory(FactoryRegistry.CreateTOC));
			TOCI = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696241289), new ElementFactory(FactoryRegistry.CreateTOCI));
			Index = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696255004), new ElementFactory(FactoryRegistry.CreateIndex));
			NonStruct = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1696238751), new ElementFactory(FactoryRegistry.CreateNonStruct));
			Private = new StructureTypeStandard(StructureTypeCategory.GroupingElements, StringTable.GetString(-1695634072), new ElementFactory(FactoryRegistry.CreatePrivate));
			// P through TD belong to BLSEs, so under the category rule they may hold anything
			// except grouping types.
			P = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695759652), new ElementFactory(FactoryRegistry.CreateP));
			H = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695630797), new ElementFactory(FactoryRegistry.CreateH));
			H1 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696036415), new ElementFactory(FactoryRegistry.CreateH1));
			H2 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695588073), new ElementFactory(FactoryRegistry.CreateH2));
			H3 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695962785), new ElementFactory(FactoryRegistry.CreateH3));
			H4 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695962800), new ElementFactory(FactoryRegistry.CreateH4));
			H5 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695962807), new ElementFactory(FactoryRegistry.CreateH5));
			H6 = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695962814), new ElementFactory(FactoryRegistry.CreateH6));
			L = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695630821), new ElementFactory(FactoryRegistry.CreateL));
			LI = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695587130), new ElementFactory(FactoryRegistry.CreateLI));
			Lbl = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696243508), new ElementFactory(FactoryRegistry.CreateLbl));
			LBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696243514), new ElementFactory(FactoryRegistry.CreateLBody));
			Table = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1695759846), new ElementFactory(FactoryRegistry.CreateTable));
			THead = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696249331), new ElementFactory(FactoryRegistry.CreateTHead));
			TBody = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696249319), new ElementFactory(FactoryRegistry.CreateTBody));
			TFoot = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696249343), new ElementFactory(FactoryRegistry.CreateTFoot));
			TR = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696036408), new ElementFactory(FactoryRegistry.CreateTR));
			TH = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696036393), new ElementFactory(FactoryRegistry.CreateTH));
			TD = new StructureTypeStandard(StructureTypeCategory.BLSEs, StringTable.GetString(-1696036386), new ElementFactory(FactoryRegistry.CreateTD));
			// Span through WP belong to ILSEs and, by category, may hold only ILSEs and
			// illustration types.
			Span = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1695759822), new ElementFactory(FactoryRegistry.CreateSpan));
			Quote = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1695808553), new ElementFactory(FactoryRegistry.CreateQuote));
			Note = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696302323), new ElementFactory(FactoryRegistry.CreateNote));
			Reference = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696169404), new ElementFactory(FactoryRegistry.CreateReference));
			BibEntry = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696243602), new ElementFactory(FactoryRegistry.CreateBibEntry));
			Code = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1695582555), new ElementFactory(FactoryRegistry.CreateCode));
			Link = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1695759675), new ElementFactory(FactoryRegistry.CreateLink));
			Annot = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696322767), new ElementFactory(FactoryRegistry.CreateAnnot));
			Ruby = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696533546), new ElementFactory(FactoryRegistry.CreateRuby));
			RB = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696533559), new ElementFactory(FactoryRegistry.CreateRB));
			RT = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696270160), new ElementFactory(FactoryRegistry.CreateRT));
			RP = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696533566), new ElementFactory(FactoryRegistry.CreateRP));
			Warichu = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696533701), new ElementFactory(FactoryRegistry.CreateWarichu));
			WT = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696533719), new ElementFactory(FactoryRegistry.CreateWT));
			WP = new StructureTypeStandard(StructureTypeCategory.ILSEs, StringTable.GetString(-1696325471), new ElementFactory(FactoryRegistry.CreateWP));
			// The three illustration types may hold only other illustration types, plus Caption
			// through the last rule of CanContain.
			Figure = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, StringTable.GetString(-1696240553), new ElementFactory(FactoryRegistry.CreateFigure));
			Formula = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, StringTable.GetString(-1696240572), new ElementFactory(FactoryRegistry.CreateFormula));
			Form = new StructureTypeStandard(StructureTypeCategory.IllustrationElements, StringTable.GetString(-1695845590), new ElementFactory(FactoryRegistry.CreateForm));
		}

		/// <summary>
		/// An unregistered tag throws InvalidCastException; lookup is by exact, case-sensitive
		/// string.
		/// </summary>
		public static explicit operator StructureTypeStandard(string tag)
		{
			StructureTypeStandard value;
			if (mapping.TryGetValue(tag, out value))
			{
				return value;
			}
			throw new InvalidCastException();
		}

		public override string ToString()
		{
			return standard;
		}

		/// <summary>
		/// Calls the factory stored for this type, passing the arguments straight through. Every
		/// instance built in the static constructor receives a factory, so the exception branch is
		/// reached only if the delegate is null.
		/// </summary>
		internal Element CreateElement(ParentContext document, IPdfElement parent)
		{
			if (createElement != null)
			{
				return createElement(document, parent);
			}
			throw new NotImplementedException(StringTable.GetString(-1696536442) + Tag + StringTable.GetString(-1696536344));
		}

		/// <summary>
		/// Answers whether an element of type tag may be placed inside an element of this type.
		/// </summary>
		internal bool CanContain(StructureTypeStandard tag)
		{
			bool result = true;
			// Grouping types accept every child and return at once, so none of the list, table or
			// Caption rules below apply to them.
			if (category == StructureTypeCategory.GroupingElements)
			{
				return result;
			}
			// A block type refuses only grouping children; for example P may hold Span or another
			// P but not Sect.
			if (category == StructureTypeCategory.BLSEs)
			{
				if (tag.category == StructureTypeCategory.GroupingElements)
				{
					result = false;
				}
			}
			else if (category == StructureTypeCategory.ILSEs)
			{
				// An inline type refuses grouping and block children, so Span may hold Link or
				// Figure but not P.
				if (tag.category == StructureTypeCategory.GroupingElements || tag.category == StructureTypeCategory.BLSEs)
				{
					result = false;
				}
			}
			else if (category == StructureTypeCategory.IllustrationElements && tag.category != StructureTypeCategory.IllustrationElements)
			{
				// An illustration type accepts only illustration children at this stage.
				result = false;
			}
			// The structural overrides below replace the category answer entirely, in both
			// directions.
			if (this == L)
			{
				// A list holds only list items; L containing P gives false even though the BLSE
				// rule allowed it.
				result = tag == LI;
			}
			if (this == LI)
			{
				// A list item holds only Lbl and LBody, so LI containing P also becomes false.
				result = tag == Lbl || tag == LBody;
			}
			if (this == Table)
			{
				// A table holds row groups or rows directly; any other child falls through to the
				// Caption rule.
				result = tag == THead || tag == TBody || tag == TFoot || tag == TR;
			}
			if (this == THead || this == TBody || this == TFoot)
			{
				// Row groups hold only rows.
				result = tag == TR;
			}
			if (this == TR)
			{
				// Rows hold only header and data cells; TH and TD themselves keep the BLSE rule,
				// so a TD may hold P or Span.
				result = tag == TH || tag == TD;
			}
			// Runs last so it can reopen results set above. Caption is a grouping type, so Figure
			// containing Caption was false by category, and Table or L containing Caption was
			// false by override; all three become true here.
			if (tag == Caption && (category == StructureTypeCategory.IllustrationElements || this == Table || this == L))
			{
				result = true;
			}
			return result;
		}
	}
}
