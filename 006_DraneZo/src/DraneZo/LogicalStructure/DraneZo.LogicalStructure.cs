/*
 * Builds the logical structure tree of a tagged document: a fixed registry of attribute owners, a
 * base Element that holds a context, a parent link and a child list, and text, illustration, link,
 * header and list item kinds of element. AppendChild and InsertChild check the child's kind and
 * that it has no parent, then set the parent link before adding the child to the list. RemoveChild
 * empties a subtree bottom up before taking it out. Text-bearing elements create their
 * StructureTextState on first use, and positioning writes into it. A header keeps the content made
 * by SetText, so table of contents entries attach only after SetText has run.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.LogicalStructure;
using DraneZo.Operators;
using DraneZo.Tagged;
using DraneZo.Text;
namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// A closed set of named owners. Each constructor registers its instance under its name, and
	/// the explicit string conversion looks names up in that registry.
	/// </summary>
	public sealed class AttributeOwnerStandard
	{
		private readonly string owner;

		private AttributeOwnerStandard(string owner)
		{
			this.owner = owner;
			// Registration runs inside the constructor. A second instance with the same name would
			// overwrite the first entry rather than throw.
			owners[this.owner] = this;
		}

		/// <summary>
		/// Static initializers run in textual order, so this dictionary must stay declared above
		/// the instances below. Otherwise it would still be null when their constructors register
		/// into it.
		/// </summary>
		private static readonly Dictionary<string, AttributeOwnerStandard> owners = new Dictionary<string, AttributeOwnerStandard>();

		public static readonly AttributeOwnerStandard Layout = new AttributeOwnerStandard(ResourceStrings.gsqx(644377271));

		public static readonly AttributeOwnerStandard List = new AttributeOwnerStandard(ResourceStrings.gsqx(643838115));

		public static readonly AttributeOwnerStandard PrintField = new AttributeOwnerStandard(ResourceStrings.gsqx(644667480));

		public static readonly AttributeOwnerStandard Table = new AttributeOwnerStandard(ResourceStrings.gsqx(643884631));

		public static readonly AttributeOwnerStandard Xml_100 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667465));

		public static readonly AttributeOwnerStandard Html_320 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667512));

		public static readonly AttributeOwnerStandard Html_401 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667496));

		public static readonly AttributeOwnerStandard Oeb_100 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667544));

		public static readonly AttributeOwnerStandard Rtf_105 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667535));

		public static readonly AttributeOwnerStandard Css_100 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667582));

		public static readonly AttributeOwnerStandard Css_200 = new AttributeOwnerStandard(ResourceStrings.gsqx(644667565));

		public string Owner
		{
			get
			{
				return this.owner;
			}
		}

		/// <summary>
		/// Succeeds only for names registered by the static instances above, and any other string
		/// throws InvalidCastException. A null string makes Dictionary.TryGetValue throw
		/// ArgumentNullException instead.
		/// </summary>
		public static explicit operator AttributeOwnerStandard(string owner)
		{
			AttributeOwnerStandard result;
			if (owners.TryGetValue(owner, out result))
				return result;
			throw new InvalidCastException();
		}

		/// <summary>
		/// Any element that is not a StructureElement, including null, falls back to Layout.
		/// Structure elements supply their own default owner.
		/// </summary>
		internal static AttributeOwnerStandard ForElement(Element element)
		{
			StructureElement result = element as StructureElement;
			if (result == null)
				return Layout;
			return result.DefaultAttributeOwner;
		}

		public override string ToString()
		{
			return this.owner;
		}
	}
	/// <summary>
	/// Block-level text element. The fragment is created eagerly with the element, while the text
	/// state is created only when first read.
	/// </summary>
	public abstract class BLSTextElement : BLSElement, ITextElement, DraneZo.Tagged.IAdjustPosition
	{
		private StructureTextState textState;

		private TextFragment fragment;

		internal BLSTextElement(bly CurrentMarkedContentStack, StructureTypeStandard standardStructureType, IDocumentNode3 userSpecificAttributes) : base(CurrentMarkedContentStack, standardStructureType, userSpecificAttributes, null)
		{
			this.fragment = new TextFragment();
		}

		internal TextFragment GetFragment()
		{
			return this.fragment;
		}

		/// <summary>
		/// Created on first read and reused afterwards, so SetText callers and AdjustPosition all
		/// work on the same state instance.
		/// </summary>
		public StructureTextState StructureTextState
		{
			get
			{
				if (this.textState == null)
				{
					this.textState = new StructureTextState();
				}
				return this.textState;
			}
		}

		public virtual void SetText(string text)
		{
			StructureHelper.aywl(this, text);
		}

		public void AdjustPosition(PositionSettings positionSettings)
		{
			PositionHelper.feqi(this.StructureTextState, positionSettings);
		}
	}
	/// <summary>
	/// Tree node base. The parent starts as null and is set only through SetParent, which
	/// AppendChild and InsertChild call.
	/// </summary>
	public abstract class Element
	{
		private ElementContext context;

		private Element parent;

		private ElementList children;

		internal abstract bool CanAppendChild(Element element);

		public abstract MCRElement Tag(BDC bdc);

		public abstract OBJRElement Tag(XForm form);

		public abstract OBJRElement Tag(XImage image);

		public abstract MCRElement Tag(Artifact artifact);

		public abstract OBJRElement Tag(Annotation annotation);

		internal Element(bly CurrentMarkedContentStack, INamedText userProperties, IDocumentNode3 userSpecificAttributes)
		{
			this.context = new ElementContext(CurrentMarkedContentStack, userProperties, userSpecificAttributes);
			this.parent = null;
			this.children = new ufq(this);
		}

		internal ElementContext GetContext()
		{
			return this.context;
		}

		internal IChildCollection GetTaggedInfo()
		{
			return this.context.aimq().aqzw();
		}

		internal DraneZo.Tagged.ITaggedContent GetTaggedContent()
		{
			return this.context.aimq().aqzx().TaggedContent;
		}

		public DraneZo.LogicalStructure.Element ParentElement
		{
			get
			{
				return this.parent;
			}
		}

		/// <summary>
		/// Every read runs a call through the context before returning the list, so loops that
		/// re-read ChildElements repeat that call each time.
		/// </summary>
		public DraneZo.LogicalStructure.ElementList ChildElements
		{
			get
			{
				this.context.aimq().aqzz().hbua();
				return this.children;
			}
		}

		/// <summary>
		/// Depth-first and pre-order, and the element itself is never included. For example, with
		/// children [B, C], where B matches T and C has a matching child D, the recursive search
		/// returns [B, D] and the non-recursive one returns [B].
		/// </summary>
		public System.Collections.Generic.List<T> FindElements<T>(bool recursiveSearch = false) where T : Element
		{
			List<T> list = new List<T>();
			foreach (Element item in this.ChildElements)
			{
				T val = item as T;
				if (val != null)
				{
					list.Add(val);
				}
				if (recursiveSearch)
				{
					list.AddRange(item.FindElements<T>(recursiveSearch));
				}
			}
			return list;
		}

		/// <summary>
		/// The base version only recurses into children. Overrides add their own unlinking on top
		/// of this.
		/// </summary>
		internal virtual void DetachFromHierarchy()
		{
			foreach (Element child in this.ChildElements)
			{
				child.DetachFromHierarchy();
			}
		}

		internal virtual void ClearState()
		{
			foreach (Element child in this.ChildElements)
			{
				child.ClearState();
			}
		}

		internal virtual void SetParent(Element p)
		{
			this.parent = p;
		}

		/// <summary>
		/// Passing false skips only the kind check. An element that already has a parent is always
		/// rejected, which keeps a node from sitting in two child lists.
		/// </summary>
		public DraneZo.LogicalStructure.Element AppendChild(DraneZo.LogicalStructure.Element element, bool checkIfCanBeAppended = true)
		{
			if (checkIfCanBeAppended && !this.CanAppendChild(element))
			{
				throw new DraneZo.Tagged.TaggedException(njq.dkow.dkpi(new string[] { element.ToString(), this.ToString() }));
			}
			if (element.ParentElement != null)
			{
				throw new DraneZo.Tagged.TaggedException(njq.dkox.dkpi(new string[] { element.ToString(), this.ToString() }));
			}
			element.SetParent(this);
			this.children.AddChild(element, true);
			return element;
		}

		/// <summary>
		/// Follows the same rules as AppendChild. The index is handed unchanged to the list's
		/// InsertAt.
		/// </summary>
		public DraneZo.LogicalStructure.Element InsertChild(DraneZo.LogicalStructure.Element element, int index, bool checkIfCanBeInserted = true)
		{
			if (checkIfCanBeInserted && !this.CanAppendChild(element))
			{
				throw new DraneZo.Tagged.TaggedException(njq.dkow.dkpi(new string[] { element.ToString(), this.ToString() }));
			}
			if (element.ParentElement != null)
			{
				throw new DraneZo.Tagged.TaggedException(njq.dkox.dkpi(new string[] { element.ToString(), this.ToString() }));
			}
			element.SetParent(this);
			this.children.InsertAt(element, index, true);
			return element;
		}

		/// <summary>
		/// Removes the whole subtree. Grandchildren go first, then the element leaves this list,
		/// and finally its tree node, if one exists, is processed and handed to the object returned
		/// from that node.
		/// </summary>
		public void RemoveChild(int index)
		{
			Element element = this.children[index];
			// Counts down because each removal shifts the later indices. Counting up would skip
			// every second child.
			for (int i = element.ChildElements.Count - 1; i >= 0; i--)
			{
				element.RemoveChild(i);
			}
			this.children.RemoveAt(index, true);
			ITreeNode2 node = element.GetContext().aimt();
			if (node != null)
			{
				StructureHelper.aywv(node);
				node.__nebdb0b1cb6775c9d79779c4c().__n6fa56f9b921c68b3c22fe631(node);
			}
		}

		/// <summary>
		/// Counts down from the last child for the same index-shift reason as RemoveChild.
		/// </summary>
		public void ClearChilds()
		{
			for (int num = this.ChildElements.Count - 1; num >= 0; num--)
			{
				RemoveChild(num);
			}
		}

		/// <summary>
		/// Combines the context's type with the tree node's depth, and uses a fixed resource string
		/// for depth when the element has no node yet. AppendChild and InsertChild put this text
		/// into their exception messages.
		/// </summary>
		public override string ToString()
		{
			string format = ResourceStrings.gsqx(644665657);
			string type = this.GetContext().aimv().ToString();
			string depth;
			if (this.GetContext().aimt() == null)
			{
				depth = ResourceStrings.gsqx(643862637);
			}
			else
			{
				depth = this.GetContext().aimt().GetDepth().ToString();
			}
			return string.Format(format, type, depth);
		}
	}
	public abstract class ElementList : global::System.Collections.Generic.IEnumerable<global::DraneZo.LogicalStructure.Element>, global::System.Collections.IEnumerable
	{
		public abstract int Count
		{
			get;
		}

		public abstract Element Item(int index);

		public abstract System.Collections.Generic.IEnumerator<DraneZo.LogicalStructure.Element> GetEnumerator();

		internal abstract void AddChild(Element element, bool update);

		internal abstract void InsertAt(Element element, int index, bool update);

		internal abstract int IndexOf(Element element, bool update);

		internal abstract void RemoveAt(int index, bool update);

		/// <summary>
		/// A method named Item already exists, so the default indexer name Item would clash.
		/// Renaming the compiled indexer to ElementOf avoids that clash, and the getter simply
		/// delegates to Item.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("ElementOf")]
		public virtual DraneZo.LogicalStructure.Element this[int index]
		{
			get
			{
				return this.Item(index);
			}
		}

		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
	/// <summary>
	/// Its structure type name is the text of StructureTypeStandard.H followed by the level's
	/// digits, turned back into a type through StructureTypeStandard's explicit string conversion.
	/// </summary>
	public sealed class HeaderElement : BLSTextElement
	{
		private MCRElement textContent;

		internal int level;

		internal HeaderElement(bly CurrentMarkedContentStack, int h, IDocumentNode3 userSpecificAttributes) : base(CurrentMarkedContentStack, (StructureTypeStandard)string.Concat(StructureTypeStandard.H.ToString(), h.ToString()), userSpecificAttributes)
		{
			this.level = h;
		}

		/// <summary>
		/// Keeps the produced content so AddEntryToTocPage can reach its table of contents
		/// container. That container is given the header level here.
		/// </summary>
		public override void SetText(string text)
		{
			textContent = StructureHelper.aywm(this, text);
			(textContent.hbsw as TocContainer).dufb(level);
		}

		/// <summary>
		/// Checks the page, the page's TocInfo and the entry in that order, each with its own
		/// ArgumentException. If SetText has not run yet, textContent is null and the entry is
		/// silently not added.
		/// </summary>
		public void AddEntryToTocPage(Page tocPage, TOCIElement tocEntry)
		{
			if (tocPage == null)
			{
				throw new ArgumentException(string.Format(ResourceStrings.gsqx(644665713), ResourceStrings.gsqx(644665755)));
			}
			if (tocPage.TocInfo == null)
			{
				throw new ArgumentException(string.Format(ResourceStrings.gsqx(644665713), ResourceStrings.gsqx(644665737)));
			}
			if (tocEntry == null)
			{
				throw new ArgumentException(string.Format(ResourceStrings.gsqx(644665713), ResourceStrings.gsqx(644665783)));
			}
			if (textContent != null)
			{
				(textContent.hbsw as TocContainer).dufa(tocPage, new TocEntryWrapper(tocEntry));
			}
		}

		/// <summary>
		/// Same checks and silent no-op as the overload above. The list item is wrapped in the same
		/// TocEntryWrapper type.
		/// </summary>
		public void AddEntryToTocPage(Page tocPage, ListLIElement tocEntry)
		{
			if (tocPage == null)
			{
				throw new ArgumentException(string.Format(ResourceStrings.gsqx(644665713), ResourceStrings.gsqx(644665755)));
			}
			if (tocPage.TocInfo == null)
			{
				throw new ArgumentException(string.Format(ResourceStrings.gsqx(644665713), ResourceStrings.gsqx(644665737)));
			}
			if (tocEntry == null)
			{
				throw new ArgumentException(string.Format(ResourceStrings.gsqx(644665713), ResourceStrings.gsqx(644665783)));
			}
			if (textContent != null)
			{
				(textContent.hbsw as TocContainer).dufa(tocPage, new TocEntryWrapper(tocEntry));
			}
		}
	}
	/// <summary>
	/// Inline text element with the same lazily created text state as BLSTextElement, but its
	/// SetText is not virtual.
	/// </summary>
	public abstract class ILSTextElement : ILSElement, ITextElement, DraneZo.Tagged.IAdjustPosition
	{
		private StructureTextState textState;

		public StructureTextState StructureTextState
		{
			get
			{
				if (this.textState == null)
				{
					this.textState = new StructureTextState();
				}
				return this.textState;
			}
		}

		public void SetText(string text)
		{
			StructureHelper.aywl(this, text);
		}

		public void AdjustPosition(PositionSettings positionSettings)
		{
			PositionHelper.feqi(this.StructureTextState, positionSettings);
		}
	}
	/// <summary>
	/// The two SetImage overloads pass either a resolution or a width and height to the same
	/// helper, with the unused arguments set to null. The resolution defaults to 300.
	/// </summary>
	public abstract class IllustrationElement : StructureElement, DraneZo.Tagged.IAdjustPosition
	{
		public virtual void SetImage(string imageSrc, double imageResolution = 300.0)
		{
			StructureHelper.aywn(this, imageSrc, imageResolution, null, null);
		}

		public void AdjustPosition(PositionSettings positionSettings)
		{
			StructureHelper.aywp(this, positionSettings);
		}

		public virtual void SetImage(string imageSrc, double imageWidth, double imageHeight)
		{
			StructureHelper.aywn(this, imageSrc, null, imageWidth, imageHeight);
		}
	}
	public sealed class LinkElement : AnnotationElement, ITextElement, IAdjustPosition
	{
		private StructureTextState textState;

		private Hyperlink hyperlink;

		private List<MCRElement> linkedContent;

		internal LinkElement(bly CurrentMarkedContentStack, IDocumentNode3 userSpecificAttributes) : base(CurrentMarkedContentStack, StructureTypeStandard.Link, userSpecificAttributes)
		{
			// Reading StructureTextState here already creates the state. The default value is
			// written into it only when no user attributes are given.
			if (userSpecificAttributes == null)
			{
				this.StructureTextState.hbwy(jkj.ckzn());
			}
			this.linkedContent = new List<MCRElement>();
		}

		public Hyperlink Hyperlink
		{
			get
			{
				return this.hyperlink;
			}
			set
			{
				this.hyperlink = value;
			}
		}

		public StructureTextState StructureTextState
		{
			get
			{
				if (this.textState == null)
				{
					this.textState = new StructureTextState();
				}
				return this.textState;
			}
		}

		public void SetText(string text)
		{
			StructureHelper.aywl(this, text);
		}

		public void AdjustPosition(PositionSettings positionSettings)
		{
			PositionHelper.feqi(this.StructureTextState, positionSettings);
		}

		/// <summary>
		/// Children detach first. Then, only when a hyperlink is set, this element is passed to it,
		/// the matching marked content descendants are gathered, and each one is handed the
		/// hyperlink.
		/// </summary>
		internal override void DetachFromHierarchy()
		{
			base.DetachFromHierarchy();
			if (hyperlink != null)
			{
				hyperlink.hblx(this);
				CollectLinkedContent(null);
				foreach (MCRElement item in linkedContent)
				{
					item.hbtb(hyperlink);
				}
			}
		}

		/// <summary>
		/// A null argument means start from this element's own children. The method recurses
		/// through all descendants and appends every MCRElement for which the hbtc check is true;
		/// the list is not cleared first.
		/// </summary>
		private void CollectLinkedContent(DraneZo.LogicalStructure.Element element)
		{
			using (IEnumerator<Element> enumerator = (element?.ChildElements ?? ChildElements).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Element current = enumerator.Current;
					MCRElement mCRElement = current as MCRElement;
					if (mCRElement != null && mCRElement.hbtc())
					{
						linkedContent.Add(mCRElement);
					}
					CollectLinkedContent(current);
				}
			}
		}
	}
	/// <summary>
	/// Returns itself as its structure element, so code that expects an IStructureProvider can use
	/// a list item directly.
	/// </summary>
	public sealed class ListLIElement : ListChildElement, IStructureProvider
	{
		StructureElement IStructureProvider.GetStructureElement()
		{
			return this;
		}

		public void AddRef(StructureElement referencedStructureElement)
		{
			bze.augx(this, referencedStructureElement);
		}

		/// <summary>
		/// Scans all children before detaching anything, so a second label or a second body throws
		/// PdfException with nothing yet detached. Afterwards only the label and the body are
		/// detached, in that order; other children and the base implementation are not invoked.
		/// </summary>
		internal override void DetachFromHierarchy()
		{
			ListLblElement listLblElement = null;
			ListLBodyElement listLBodyElement = null;
			if (this.ChildElements == null)
			{
				return;
			}
			foreach (Element childElement in this.ChildElements)
			{
				if (childElement is ListLblElement)
				{
					if (listLblElement != null)
					{
						throw new PdfException(ResourceStrings.gsqx(644665766));
					}
					listLblElement = childElement as ListLblElement;
				}
				else if (childElement is ListLBodyElement)
				{
					if (listLBodyElement != null)
					{
						throw new PdfException(ResourceStrings.gsqx(644665841));
					}
					listLBodyElement = childElement as ListLBodyElement;
				}
			}
			if (listLblElement != null)
			{
				listLblElement.DetachFromHierarchy();
			}
			if (listLBodyElement != null)
			{
				listLBodyElement.DetachFromHierarchy();
			}
		}
	}
}
