/*
 * Several unrelated pieces of a larger library sit side by side here. There is an import-specifier
 * node that supports reference-preserving rebinding, and an inclusive code-point range type with
 * sorting, merging, gap finding, packed binary-search lookup and per-category range building over
 * the full Unicode space. Helpers edit a tagged PDF's logical structure: they find or create
 * marked-content references, scan content streams for marked-content IDs, and insert figure
 * elements into a part element and the parent tree. The remaining classes are small adapters: a
 * six-entry block catalog, a value-resolving resource operation, a scriptable pre element, a
 * rectangle layout box, and a character-run filter for inline parsing.
 */
using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Tagged;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

internal sealed class ComponentBinding : ModuleItem
{
	private AstNode target;

	/// <summary>
	/// The node is always created with kind ImportSpecifier; only the target is stored here, and
	/// the source goes to the base class.
	/// </summary>
	public ComponentBinding(ExpressionSource source, AstNode target)
		: base(source, NodeKind2.ImportSpecifier)
	{
		this.SetTarget(target);
	}

	internal AstNode Target()
	{
		return this.target;
	}

	private void SetTarget(AstNode value)
	{
		this.target = value;
	}

	/// <summary>
	/// Passes the stored target and the base source from dzif() to the enumerator, which returns
	/// either a match for the target or a marker.
	/// </summary>
	internal override Expression4 Resolve(ref NodeSequence.NodeEnumerator enumerator)
	{
		AstNode currentTarget = this.Target();
		return enumerator.MatchEitherOrMarker(currentTarget, this.dzif());
	}

	private static ComponentBinding Create(AstNode target, ExpressionSource source)
	{
		return new ComponentBinding(source, target);
	}

	protected internal override object Accept(IVisitor2 visitor)
	{
		return visitor.__nb3db4458fd9f6f2a09409801(this);
	}

	/// <summary>
	/// Returns this same instance when both arguments are reference-equal to the current target and
	/// source, so rebinding without changes keeps node identity; any difference yields a fresh
	/// node.
	/// </summary>
	public ComponentBinding Bind(AstNode target, ExpressionSource source)
	{
		if ((object)target == (object)this.Target() && (object)source == (object)this.dzif())
		{
			return this;
		}
		return ComponentBinding.Create(target, source);
	}
}

internal sealed partial class CharRange : IComparable<CharRange>
{
	internal sealed class UnicodeRangeCache
	{
		internal sealed class CategoryPredicate
		{
			public KeyValuePair<int, int> maskPair;

			/// <summary>
			/// Sets a bit for the category that tbe.facf reports for the code point and tests it
			/// against the mask in Value. For a single category c the mask is 1 &lt;&lt; c, so only
			/// that category matches.
			/// </summary>
			internal bool MatchesCategory(int codePoint)
			{
				return (this.maskPair.Value & 1 << (int)tbe.facf(codePoint)) != 0;
			}
		}

		/// <summary>
		/// One slot per key: UnicodeCategory values 0 to 29 come from the single-category overload,
		/// and the composite masks below use keys 30 to 37.
		/// </summary>
		private readonly CharRange[][] rangeCache = new CharRange[38][];

		internal static readonly KeyValuePair<int, int> CategoryMask30 = new KeyValuePair<int, int>(30, 31);

		internal static readonly KeyValuePair<int, int> CategoryMask31 = new KeyValuePair<int, int>(31, 7);

		internal static readonly KeyValuePair<int, int> CategoryMask32 = new KeyValuePair<int, int>(32, 224);

		internal static readonly KeyValuePair<int, int> CategoryMask33 = new KeyValuePair<int, int>(33, 1792);

		internal static readonly KeyValuePair<int, int> CategoryMask34 = new KeyValuePair<int, int>(34, 33292288);

		internal static readonly KeyValuePair<int, int> CategoryMask35 = new KeyValuePair<int, int>(35, 503316480);

		internal static readonly KeyValuePair<int, int> CategoryMask36 = new KeyValuePair<int, int>(36, 14336);

		internal static readonly KeyValuePair<int, int> CategoryMask37 = new KeyValuePair<int, int>(37, 537116672);

		/// <summary>
		/// Builds a key/mask pair for one category: the key is the category number and the mask has
		/// only that category's bit set.
		/// </summary>
		internal CharRange[] GetCategoryRanges(UnicodeCategory category)
		{
			return this.GetCategoryRanges(new KeyValuePair<int, int>((int)category, 1 << (int)category));
		}

		/// <summary>
		/// Reads the slot for the pair's key. When the slot is null, it collects matching ranges
		/// over code points 0 to 1114111 (the full Unicode range) through evbm. The exported buffer
		/// is then trimmed to its used count so the returned array holds no spare capacity.
		/// </summary>
		internal CharRange[] GetCategoryRanges(KeyValuePair<int, int> categoryMask)
		{
			CharRange.UnicodeRangeCache.CategoryPredicate predicate = new CharRange.UnicodeRangeCache.CategoryPredicate();
			predicate.maskPair = categoryMask;
			CharRange[] array = this.rangeCache[predicate.maskPair.Key];
			if (array == null)
			{
				GrowableList<CharRange> list = new GrowableList<CharRange>();
				CharRange.evbm(list, new Predicate<int>(predicate.MatchesCategory), 0, 1114111);
				int count;
				list.ExportBuffer(out array, out count);
				Array.Resize<CharRange>(ref array, count);
			}
			return array;
		}
	}

	/// <summary>
	/// Start and End are both inclusive, so a range of a single code point has Start equal to End.
	/// </summary>
	public readonly int Start;

	public readonly int End;

	public CharRange(int start, int end)
	{
		this.Start = start;
		this.End = end;
	}

	/// <summary>
	/// Inclusive count: [65, 90] gives 90 - 65 + 1 = 26.
	/// </summary>
	internal int Length()
	{
		return this.End - this.Start + 1;
	}

	public bool Contains(int value)
	{
		if (this.Start > value)
		{
			return false;
		}
		return value <= this.End;
	}

	/// <summary>
	/// Orders by Start only, which is the order that MergeRanges and GetGaps rely on.
	/// </summary>
	public int CompareTo(CharRange other)
	{
		return this.Start - other.Start;
	}

	/// <summary>
	/// Sorts by Start, then extends the current range through any range that overlaps it or touches
	/// it (next.Start - 1 &lt;= current.End). Ranges whose End does not pass current.End are
	/// already covered and are skipped. For example, [1,3], [2,2], [4,6], [9,10] becomes [1,6],
	/// [9,10]. With zero or one range the list is returned as is, and otherwise the ref argument is
	/// replaced by a new list.
	/// </summary>
	public static void MergeRanges(ref GrowableList<CharRange> ranges)
	{
		if (ranges.GetCount() <= 1)
		{
			return;
		}
		ranges.Sort(null);
		GrowableList<CharRange> merged = new GrowableList<CharRange>(ranges.GetCount());
		CharRange current = ranges[0];
		for (int i = 1; i < ranges.GetCount(); i++)
		{
			if (ranges[i].End > current.End)
			{
				if (current.End >= ranges[i].Start - 1)
				{
					current = new CharRange(current.Start, ranges[i].End);
				}
				else
				{
					merged.Add(current);
					current = ranges[i];
				}
			}
		}
		merged.Add(current);
		ranges = merged;
	}

	/// <summary>
	/// Expects ranges sorted and merged as MergeRanges leaves them. It returns the holes between
	/// them within [min, max]. For example, [3,5], [8,9] with min 0 and max 12 gives [0,2], [6,7],
	/// [10,12]. Empty input gives the whole [min, max].
	/// </summary>
	public static GrowableList<CharRange> GetGaps(ArraySlice<CharRange> ranges, int min, int max)
	{
		if (ranges.GetLength() == 0)
		{
			return new GrowableList<CharRange>(new CharRange[]
			{
				new CharRange(min, max)
			});
		}
		GrowableList<CharRange> gaps = new GrowableList<CharRange>();
		if (ranges[0].Start > min)
		{
			gaps.Add(new CharRange(min, ranges[0].Start - 1));
		}
		for (int i = 1; i < ranges.GetLength(); i++)
		{
			gaps.Add(new CharRange(ranges[i - 1].End + 1, ranges[i].Start - 1));
		}
		if (ranges[ranges.GetLength() - 1].End < max)
		{
			gaps.Add(new CharRange(ranges[ranges.GetLength() - 1].End + 1, max));
		}
		return gaps;
	}

	/// <summary>
	/// Each packed entry holds a range start in the bits above the low 8 and an index into lengths
	/// in the low 8, and packedRanges must be sorted ascending. The key codePoint &lt;&lt; 8 is the
	/// smallest packed value with that start, so an exact hit means a range begins at the code
	/// point.
	/// </summary>
	internal static bool ContainsCodePoint(int codePoint, int[] packedRanges, int[] lengths)
	{
		int key = codePoint << 8;
		int index = Array.BinarySearch<int>(packedRanges, key);
		if (index < 0)
		{
			// On a miss, the entry at the insertion point can still match when it starts at the
			// code point with a nonzero length index. Otherwise only the preceding entry, which
			// starts earlier, can cover it.
			index = ~index;
			if (index < packedRanges.Length && CharRange.DecodeRange(packedRanges[index], lengths).Contains(codePoint))
			{
				return true;
			}
			if (index <= 0 || !CharRange.DecodeRange(packedRanges[index = index - 1], lengths).Contains(codePoint))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// lengths stores End - Start, not the count. For example, start 65 with lengths[i] = 25
	/// decodes to [65, 90].
	/// </summary>
	private static CharRange DecodeRange(int packed, int[] lengths)
	{
		int start = packed >> 8;
		return new CharRange(start, start + lengths[packed & 255]);
	}
}

internal sealed class ItemCatalog : IBlockProvider
{
	private wql item1;

	private wql item2;

	private wql item3;

	private wql item4;

	private wql item5;

	private wql item6;

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	/// <summary>
	/// Returns six child nodes in a fixed order, each pairing a looked-up name with one of the six
	/// fields viewed as a block provider.
	/// </summary>
	public ChildNode[] GetGlyphs()
	{
		List<ChildNode> list = new List<ChildNode>();
		list.Add(new ChildNode(StringTable5.Lookup(-844748791), (IBlockProvider)this.item1));
		list.Add(new ChildNode(StringTable5.Lookup(-844736838), (IBlockProvider)this.item2));
		list.Add(new ChildNode(StringTable5.Lookup(-844726677), (IBlockProvider)this.item3));
		list.Add(new ChildNode(StringTable5.Lookup(-844726658), (IBlockProvider)this.item4));
		list.Add(new ChildNode(StringTable5.Lookup(-844724948), (IBlockProvider)this.item5));
		list.Add(new ChildNode(StringTable5.Lookup(-844724930), (IBlockProvider)this.item6));
		return list.ToArray();
	}
}

internal static class TaggedContentHelper
{
	/// <summary>
	/// Reuses or creates the element's text-handler reference, then hands the text to that handler.
	/// The same reference is returned on later calls, so repeated calls update it rather than
	/// adding children.
	/// </summary>
	internal static MCRElement SetTextMarkup(StructureElement element, string text)
	{
		MCRElement mcrElement = TaggedContentHelper.GetOrCreateMcr<MarkedContentTextHandler>(element);
		MarkedContentTextHandler handler = mcrElement.hgxj as MarkedContentTextHandler;
		handler.fhih(text);
		return mcrElement;
	}

	internal static MCRElement SetImageMarkup(StructureElement element, string text)
	{
		MCRElement mcrElement = TaggedContentHelper.GetOrCreateMcr<MarkedContentPathHandler>(element);
		MarkedContentPathHandler handler = mcrElement.hgxj as MarkedContentPathHandler;
		handler.fhih(text);
		return mcrElement;
	}

	/// <summary>
	/// All three box values are optional; null values are passed to the handler as they are.
	/// </summary>
	internal static MCRElement SetBoxAttributes(StructureElement element, string text, double? firstValue, double? secondValue, double? thirdValue)
	{
		MCRElement mcrElement = TaggedContentHelper.GetOrCreateMcr<MarkedContentImageHandler>(element);
		MarkedContentImageHandler handler = mcrElement.hgxj as MarkedContentImageHandler;
		handler.gwsw(text);
		handler.gwsy(firstValue);
		handler.gwta(secondValue);
		handler.gwtc(thirdValue);
		return mcrElement;
	}

	/// <summary>
	/// Appends a new reference of handler type T, created from the element's eaxh() value, only
	/// when FindMcr finds no usable one.
	/// </summary>
	private static MCRElement GetOrCreateMcr<T>(StructureElement element) where T : IMarkedContentHandler
	{
		MCRElement mcrElement = TaggedContentHelper.FindMcr<T>(element);
		if (mcrElement == null)
		{
			mcrElement = (element.AppendChild(TaggedContent.CreateMcrElementOfType(element.hgwz().eaxh(), typeof(T)), true) as MCRElement);
		}
		return mcrElement;
	}

	internal static MCRElement SetPosition(StructureElement element, PositionSettings position)
	{
		MCRElement mcrElement = TaggedContentHelper.GetOrCreateMcr<MarkedContentImageHandler>(element);
		MarkedContentImageHandler handler = mcrElement.hgxj as MarkedContentImageHandler;
		handler.gwte(position);
		return mcrElement;
	}

	/// <summary>
	/// Keeps scanning after a hit, so when several children qualify the last one wins. A child
	/// qualifies only if its handler is a T and its __n1b6fc0b3c8e4cfec0202e457 check passes.
	/// </summary>
	private static MCRElement FindMcr<T>(StructureElement element) where T : IMarkedContentHandler
	{
		MCRElement mcrElement = null;
		foreach (DraneZo.LogicalStructure.Element child in element.ChildElements)
		{
			MCRElement candidate = child as MCRElement;
			if (candidate == null)
			{
				continue;
			}
			if (candidate.hgxj != null && candidate.hgxj is T && candidate.hgxj.__n1b6fc0b3c8e4cfec0202e457())
			{
				mcrElement = candidate;
			}
		}
		return mcrElement;
	}

	/// <summary>
	/// Starts at the parent, not at the element itself, and climbs until a T is found. It returns
	/// null once the climb passes the root without a match.
	/// </summary>
	internal static T FindAncestor<T>(DraneZo.LogicalStructure.Element element) where T : StructureElement
	{
		DraneZo.LogicalStructure.Element current = element.ParentElement;
		StructureElement ancestor = current as T;
		while (ancestor == null)
		{
			current = current.ParentElement;
			ancestor = (current as T);
			if (current == null)
			{
				break;
			}
		}
		return ancestor as T;
	}

	internal static ITextElement FindTextAncestor(DraneZo.LogicalStructure.Element element)
	{
		DraneZo.LogicalStructure.Element current = element.ParentElement;
		ITextElement textElement = current as ITextElement;
		while (textElement == null)
		{
			current = current.ParentElement;
			textElement = (current as ITextElement);
			if (current == null)
			{
				break;
			}
		}
		return textElement;
	}

	/// <summary>
	/// Reuses the first Part child of the root whose title equals the looked-up title. Otherwise it
	/// creates and appends one, so repeated calls gather all figures under a single part.
	/// </summary>
	internal static void AddFigureToPart(ITaggedContent taggedContent, FigureElement figure)
	{
		StructureElement rootElement = taggedContent.RootElement;
		PartElement partElement = null;
		foreach (DraneZo.LogicalStructure.Element child in rootElement.ChildElements)
		{
			PartElement candidate = child as PartElement;
			if (candidate != null && candidate.Title == StringTable5.Lookup(-845079849))
			{
				partElement = candidate;
				break;
			}
		}
		if (partElement == null)
		{
			partElement = taggedContent.CreatePartElement();
			partElement.Title = StringTable5.Lookup(-845079849);
			rootElement.AppendChild(partElement, true);
		}
		partElement.AppendChild(figure, true);
	}

	/// <summary>
	/// Scans only this operator collection, without following forms. It returns -1 when no BDC
	/// carries the MCID key, so the result + 1 is a usable next ID.
	/// </summary>
	internal static int GetMaxMcid(OperatorCollection operators)
	{
		int max = -1;
		foreach (DraneZo.Operator op in operators)
		{
			DraneZo.Operators.BDC bdc = op as DraneZo.Operators.BDC;
			if (bdc != null && bdc.hhsm() != null && bdc.hhsm().ContainsKey(StringTable5.Lookup(-844124959)))
			{
				int mcid = bdc.hhsm()[StringTable5.Lookup(-844124959)].efuj();
				if (mcid > max)
				{
					max = mcid;
				}
			}
		}
		return max;
	}

	/// <summary>
	/// Only structure elements on the page reference with the given depth count. Their entry under
	/// the looked-up key may be a single value or a list of values, and each form is checked for
	/// integers. The result is -1 when nothing is found.
	/// </summary>
	internal static int GetMaxMcid(List<DraneZo.LogicalStructure.Element> elements, int depth)
	{
		int max = -1;
		foreach (DraneZo.LogicalStructure.Element element in elements)
		{
			StructureElement structureElement = element as StructureElement;
			if (structureElement != null && structureElement.GetPageReference() != null && structureElement.GetPageReference().GetDepth() == depth)
			{
				INamedNodeCollection dictionary = structureElement.hgwz().eaxl();
				if (dictionary != null && dictionary.Contains(StringTable5.Lookup(-844882003)))
				{
					PdfObject kids = dictionary.Get(StringTable5.Lookup(-844882003));
					if (kids.__n6baa377601d9a6363bb04ead())
					{
						int mcid = kids.__n7cd3014c58b48086f2484ecf().GetInt();
						if (mcid > max)
						{
							max = mcid;
						}
					}
					if (kids.__n5a785295b18b9d9dc573f12f())
					{
						foreach (PdfObject kid in kids.__n11a3872c28fcfe6b207b95d2())
						{
							if (kid.__n6baa377601d9a6363bb04ead())
							{
								int kidMcid = kid.__n7cd3014c58b48086f2484ecf().GetInt();
								if (kidMcid > max)
								{
									max = kidMcid;
								}
							}
						}
					}
				}
			}
		}
		return max;
	}

	/// <summary>
	/// Walks depth first: every entry under the key is handled before the element's own flow node
	/// is passed to the object returned by its __n012fec635108107a72711e08 call.
	/// </summary>
	internal static void DetachElement(PdfObject element)
	{
		INamedNodeCollection dictionary = element.__n60ce7a6f460d0f6727ed136b();
		if (dictionary != null)
		{
			if (dictionary.Contains(StringTable5.Lookup(-844882003)))
			{
				IItemList3 kids = dictionary[StringTable5.Lookup(-844882003)].__n11a3872c28fcfe6b207b95d2();
				if (kids != null)
				{
					foreach (PdfObject kid in kids)
					{
						TaggedContentHelper.DetachElement(kid);
					}
				}
				else
				{
					TaggedContentHelper.DetachElement(dictionary[StringTable5.Lookup(-844882003)]);
				}
			}
		}
		IFlowNode node = element.__nbad25f458777881a9093bb20();
		if (node != null)
		{
			node.__n012fec635108107a72711e08().__nbb0984296ffc6276535f614c(node);
		}
	}

	internal static List<int> GetMcidsForName(DraneZo.Page page, string name)
	{
		Stack<int?> stack = new Stack<int?>();
		return TaggedContentHelper.CollectMcids(page.Contents, name, page.Resources, stack);
	}

	/// <summary>
	/// Tracks BDC/EMC nesting on a stack of optional MCIDs; an EMC with an empty stack is ignored.
	/// At a Do with the given name, the topmost non-null MCID is recorded, because Stack enumerates
	/// from top to bottom. For BDC(3), BDC(no MCID), Do, the result is 3. A matching form is
	/// searched recursively with the same stack, so enclosing MCIDs still apply inside it.
	/// </summary>
	private static List<int> CollectMcids(OperatorCollection operators, string name, Resources resources, Stack<int?> mcidStack)
	{
		HashSet<int> hashSet = new HashSet<int>();
		foreach (DraneZo.Operator current in operators)
		{
			DraneZo.Operators.BDC bdc = current as DraneZo.Operators.BDC;
			if (bdc != null)
			{
				mcidStack.Push(bdc.Properties.MCID);
				continue;
			}
			if (current is DraneZo.Operators.EMC)
			{
				if (mcidStack.Count > 0)
				{
					mcidStack.Pop();
				}
			}
			else
			{
				DraneZo.Operators.Do doOperator = current as DraneZo.Operators.Do;
				if (doOperator != null && doOperator.Name == name)
				{
					foreach (int? stackedMcid in mcidStack)
					{
						if (stackedMcid.HasValue)
						{
							hashSet.Add(stackedMcid.Value);
							break;
						}
					}
					if (resources.Forms.hkyq(doOperator.Name))
					{
						XForm xForm = resources.Forms[doOperator.Name];
						foreach (int nestedMcid in TaggedContentHelper.CollectMcids(xForm.Contents, name, xForm.Resources, mcidStack))
						{
							hashSet.Add(nestedMcid);
						}
					}
				}
			}
		}
		// The HashSet removes duplicates across nested forms, so the list order is not defined.
		List<int> list = new List<int>(hashSet.Count);
		foreach (int mcid in hashSet)
		{
			list.Add(mcid);
		}
		return list;
	}

	/// <summary>
	/// Returns null when the key has no items or index is not below their count.
	/// </summary>
	internal static INamedNodeCollection GetStructElement(DraneZo.Document document, INumericValue key, int index)
	{
		IItemList3 items = document.TaggedContent.StructTreeRootElement.hgyq(key);
		if (items != null)
		{
			if (index < items.Count())
			{
				return items[index].__n60ce7a6f460d0f6727ed136b();
			}
		}
		return null;
	}

	internal static void AddFigure(string alternativeText, DraneZo.Page page, int mcid)
	{
		DraneZo.Document document = page.hide;
		StructTreeRootElement structTreeRootElement = document.TaggedContent.StructTreeRootElement;
		INamedNodeCollection pageDictionary = page.hidf.__n60ce7a6f460d0f6727ed136b();
		int parentKey;
		// A page without the parent-tree key gets the root's next free key, and the counter is
		// bumped so no later page reuses it. An existing key is read back as an integer.
		if (!pageDictionary.Contains(StringTable5.Lookup(-845035576)))
		{
			parentKey = structTreeRootElement.hgyi();
			pageDictionary.Add(StringTable5.Lookup(-845035576), new PdfNumber((double)parentKey));
			structTreeRootElement.hgyj(structTreeRootElement.hgyi() + 1);
		}
		else
		{
			parentKey = pageDictionary.Get(StringTable5.Lookup(-845035576)).__n7cd3014c58b48086f2484ecf().GetInt();
		}
		// The figure points at the page, carries the alt text, and records the MCID both through
		// bpnw and as a one-item list under the looked-up key.
		FigureElement figureElement = structTreeRootElement.hgxb().CreateFigureElement();
		figureElement.SetPageReference(page.hidf);
		figureElement.AlternativeText = alternativeText;
		figureElement.hgwz().eaxh().bpnw(mcid);
		figureElement.hgwz().eaxl().Add(StringTable5.Lookup(-844882003), new PdfArray2((INodeContainer)page.hidf, new PdfObject[]
		{
			new PdfNumber((double)mcid)
		}));
		TaggedContentHelper.AddFigureToPart(document.TaggedContent, figureElement);
		nkk parentTree = new nkk(structTreeRootElement.hgyh().__n60ce7a6f460d0f6727ed136b());
		PdfObject parentEntry = parentTree.dihm(parentKey);
		IItemList3 parentArray = (parentEntry != null) ? parentEntry.__n11a3872c28fcfe6b207b95d2() : null;
		// When the parent tree already has an array for this page's key, the figure's reference is
		// appended to it. Otherwise a new one-item array is wrapped by the factory and inserted
		// under the key in the first node of the tree's collection.
		if (parentArray != null)
		{
			parentArray.Append(figureElement.hgwz().eaxi());
			return;
		}
		IItemList3 newArray = new PdfArray2((INodeContainer)page.hidf, new PdfObject[]
		{
			figureElement.hgwz().eaxi()
		});
		IFlowNode item = PdfObjectFactory.fpxr((INodeContainer)page.hidf, page.hidf.__n012fec635108107a72711e08().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)newArray);
		structTreeRootElement.hgyh().__n0208703f8b924ff8221c56c3()[0].__n42913b642f57d0ebc19bc460(new PdfNumber((double)parentKey), item);
	}
}

internal sealed class PathFilterOperation : ResourceBase
{
	private string allowedValues = StringTable5.Lookup(-844703528);

	/// <summary>
	/// Sets the inherited fields: the raw value, the owning action, a flag set to true, and a
	/// looked-up name.
	/// </summary>
	public PathFilterOperation(string value, ActionBase3 action)
	{
		this.ancq = value;
		this.anco = action;
		this.anct = true;
		this.ancp = StringTable5.Lookup(-844727839);
	}

	public override void OnSetup(ActionBase3 action)
	{
	}

	/// <summary>
	/// Checks in order, and the first match sets ancr. A special value pulls a style value from the
	/// action's document. Otherwise the value is accepted if, wrapped on both sides in the same
	/// looked-up string, it is found in allowedValues, or if it is numeric. When none apply, ancr
	/// keeps whatever it held.
	/// </summary>
	public override void Resolve()
	{
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			this.ancr = DocumentLoader2.GetStyleValue(this.anco.bnfe, StringTable5.Lookup(-844703407));
			return;
		}
		if (StreamCopier.bequ(this.allowedValues, StringTable5.Lookup(-844753871) + this.ancq + StringTable5.Lookup(-844753871), true))
		{
			this.ancr = this.ancq;
			return;
		}
		if (DocumentLoader2.IsNumericValue(this.ancq))
		{
			this.ancr = this.ancq;
		}
	}
}

[ComVisible(true)]
[Scriptable]
[DomName("HTMLPreElement")]
[Priority(PriorityLevel.fdaj)]
internal sealed class HtmlPreElement : HtmlElement
{
	[DomName("width")]
	public int Width
	{
		set
		{
			this.SetStyleValue(AttributeNames.nmp.disw, value);
		}
	}
}

internal sealed class LayoutBox6 : ContentNode
{
	private RectangleF bounds;

	/// <summary>
	/// Bounds are fixed at construction from the X, Y, Width and Height attributes; only OffsetTop
	/// changes them afterwards.
	/// </summary>
	internal LayoutBox6(AttributeSet attributes) : base(attributes)
	{
		this.bounds = new RectangleF((float)attributes[PropertyKey.X], (float)attributes[PropertyKey.Y], (float)attributes[PropertyKey.Width], (float)attributes[PropertyKey.Height]);
	}

	/// <summary>
	/// Shifts the box down by offset (up if it is negative) and keeps its size. RectangleF is a
	/// struct, so a new value is stored.
	/// </summary>
	internal void OffsetTop(float offset)
	{
		this.bounds = new RectangleF(this.bounds.X, this.bounds.Y + offset, this.bounds.Width, this.bounds.Height);
	}

	/// <summary>
	/// The box's own rectangle is written before any child, children follow in enumeration order,
	/// and Flatten runs last over the combined output.
	/// </summary>
	internal override void Render(IPathWriter writer)
	{
		writer.AddRectangle(this.bounds);
		foreach (ContentNode child in this)
		{
			child.Render(writer);
		}
		writer.Flatten();
	}

	/// <summary>
	/// Passes the same reader and attributes by reference to each child in turn, so any change one
	/// child makes is seen by the next.
	/// </summary>
	internal override void UpdateLayout(ref ActionReader reader, ref AttributeSet attributes)
	{
		foreach (ContentNode child in this)
		{
			child.UpdateLayout(ref reader, ref attributes);
		}
	}
}

internal sealed class CharacterFilter : InlineParser
{
	/// <summary>
	/// Text is valid when the current character from the image source passes CharClassifier.amba.
	/// </summary>
	public override bool IsValidText(IResourceProvider2 provider)
	{
		return CharClassifier.amba(provider.GetImageSource().ahkm());
	}

	/// <summary>
	/// Takes the run of characters accepted by the same classifier that IsValidText uses, builds an
	/// operation from the font source and that span, and makes it the provider's source. It always
	/// reports xwa.gbbx.
	/// </summary>
	public override xwa FilterCharacters(IResourceProvider2 provider)
	{
		CharSpan2 span = TextScanner2.cadr(provider.GetImageSource(), (char c) => CharClassifier.amba(c));
		provider.SetSource((OperationBase)provider.__n05009fecca57b221dc6547e3().egbm(provider.GetFontSource(), span));
		return xwa.gbbx;
	}
}
