/*
 * Holds layout properties read once from a patch context during initialisation and then exposed
 * through getters; only level and depth can be set afterwards. Values are fetched by property id
 * and stored as integers, keep settings, dimension objects, or a node set built from the
 * writing-mode and unicode-bidi values. HandleAttribute acts on one namespace and local name pair
 * only and records whether a child was accepted. Finish reports through gsnb when no child was
 * recorded, then passes this element to the structure from __n3dc04bd63f6dadac1620788b.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal class RegionSerializer : NodeOptions, IDimensions, INodeSet
{
	public int GetLevel()
	{
		return this.level;
	}

	public void SetLevel(int value)
	{
		this.level = value;
	}

	public ste GetStyleSet()
	{
		return this.styleSet;
	}

	public zyj GetLayoutInfo()
	{
		return this.layoutInfo;
	}

	public override void __nca47f8e66dd05dec1179295e(IPatchContext renderContext)
	{
		// Runs the base initialisation first; each value is then fetched from the context once and
		// stored.
		base.__nca47f8e66dd05dec1179295e(renderContext);
		this.kind = renderContext.bwzf();
		this.owner = renderContext.bwyw();
		this.parent = renderContext.bwyz();
		this.context = renderContext.bwzb();
		this.flowAssignment = renderContext.bwyh(vv.FO_FLOW_ASSIGNMENT).__n0ee0c0f22298312a369e14bf();
		this.width = renderContext.bwyh(vv.FO_REGION_BODY).__n0fd6ea84ebaf174b1a0d59e1();
		this.height = renderContext.bwyh(vv.FO_REGION_END).__n0fd6ea84ebaf174b1a0d59e1();
		this.resourceHolder = renderContext.bwzi();
		this.displayAlign = renderContext.bwyh(vv.PR_DISPLAY_ALIGN).__n0fd6ea84ebaf174b1a0d59e1();
		this.inlineProgression = renderContext.bwyh(vv.PR_INLINE_PROGRESSION_DIMENSION).__n0ee0c0f22298312a369e14bf();
		this.keepTogether = renderContext.bwyh(vv.PR_KEEP_TOGETHER).__n783a3dc2d36d8a5b6f91defb();
		this.keepWithNext = renderContext.bwyh(vv.PR_KEEP_WITH_NEXT).__n783a3dc2d36d8a5b6f91defb();
		this.keepWithPrevious = renderContext.bwyh(vv.PR_KEEP_WITH_PREVIOUS).__n783a3dc2d36d8a5b6f91defb();
		this.overflow = renderContext.bwyh(vv.PR_OVERFLOW).__n0fd6ea84ebaf174b1a0d59e1();
		this.referenceOrientation = renderContext.bwyh(vv.PR_REFERENCE_ORIENTATION).__nc80bf0a027855e5e37137715();
		this.span = renderContext.bwyh(vv.PR_SPAN).__n0fd6ea84ebaf174b1a0d59e1();
		// Combines writing mode via INodeTree.gqfa and unicode-bidi via IRootBlock.dnxb; the node
		// getters below all delegate to this set.
		this.nodeSet = new tmr(INodeTree.gqfa(renderContext.bwyh(vv.PR_WRITING_MODE).__n0fd6ea84ebaf174b1a0d59e1()), IRootBlock.dnxb(renderContext.bwyh(vv.PR_UNICODE_BIDI).__n0fd6ea84ebaf174b1a0d59e1()));
		this.disableColumnBalancing = renderContext.bwyh(vv.PR_X_DISABLE_COLUMN_BALANCING).__n0fd6ea84ebaf174b1a0d59e1();
		// Several properties are read by raw numeric id instead of a named constant.
		this.blockInfo = renderContext.bwyh(269).__nc80bf0a027855e5e37137715();
		this.columnCount = renderContext.bwyh(257).__n0fd6ea84ebaf174b1a0d59e1();
		// Each flag is true only when its property's integer value equals 149.
		this.flag298 = (renderContext.bwyh(298).__n0fd6ea84ebaf174b1a0d59e1() == 149);
		this.level = renderContext.bwyh(95).__n0fd6ea84ebaf174b1a0d59e1();
		this.depth = renderContext.bwyh(70).__n0fd6ea84ebaf174b1a0d59e1();
		this.flag302 = (renderContext.bwyh(302).__n0fd6ea84ebaf174b1a0d59e1() == 149);
		this.borderInfo = renderContext.bwyh(103).__nc80bf0a027855e5e37137715();
		this.sizeInfo = renderContext.bwyh(245).__n0fd6ea84ebaf174b1a0d59e1();
		this.boxSizing = renderContext.bwyh(vv.PR_BOX_SIZING).__n0fd6ea84ebaf174b1a0d59e1();
		this.styleSet = renderContext.bwyx();
		this.layoutInfo = renderContext.bwyy();
	}

	public override aart ResolveTarget()
	{
		// Target resolution is delegated to gsmn unless gsmn is an xtb, in which case this element
		// is the target.
		if (!(this.gsmn is xtb))
		{
			return this.gsmn.ResolveTarget();
		}
		return this;
	}

	internal override void __n015f316c9a385a5cfef08e5b()
	{
		base.__n015f316c9a385a5cfef08e5b();
		// After base processing, this element is registered with the structure returned by
		// __n3dc04bd63f6dadac1620788b.
		this.__n3dc04bd63f6dadac1620788b().__n10abcbb43c6e0eddb81a4d33(this);
	}

	public int GetBoxSizing()
	{
		return this.boxSizing;
	}

	internal override void HandleAttribute(IDimensions2 attributes, string namespaceURI, string localName)
	{
		// Any other namespace or local name is ignored.
		if (StringTable.bjbg(391555415).Equals(namespaceURI) && StringTable.bjbg(391555373).Equals(localName))
		{
			// For kinds whose bbjk is 1, 51 or 215, the item goes to gsmx's handler and hasChild
			// stays false.
			if (this.kind.bbjk == 1 || this.kind.bbjk == 51 || this.kind.bbjk == 215)
			{
				this.gsmx().__nd679a7e6be147aa23843bb65(this, this.gsmp);
				return;
			}
			// When dawz rejects the name, gsna handles the item; otherwise hasChild is recorded
			// for Finish.
			if (!this.dawz(StringTable.bjbg(391555415), localName))
			{
				this.gsna(attributes, StringTable.bjbg(391555415), localName);
				return;
			}
			this.hasChild = true;
		}
	}

	internal override void Finish()
	{
		// The message is reported only when no child was recorded, but the structure's callback
		// runs in both cases.
		if (!this.hasChild)
		{
			this.gsnb(StringTable.bjbg(390582911));
		}
		this.__n3dc04bd63f6dadac1620788b().__n5f7eac4fe76c6219dfcb12ff(this);
	}

	public override bool __n5f643e60db0d4dec3f4a60fa()
	{
		return true;
	}

	public eet GetKind()
	{
		return this.kind;
	}

	public kmv GetContext()
	{
		return this.context;
	}

	public ihp GetOwner()
	{
		return this.owner;
	}

	public gwo GetParent()
	{
		return this.parent;
	}

	public int GetSizeInfo()
	{
		return this.sizeInfo;
	}

	public IBoxMetrics GetBorderInfo()
	{
		return this.borderInfo;
	}

	public SpatialNode GetFlowAssignment()
	{
		return this.flowAssignment;
	}

	public int GetDisplayAlign()
	{
		return this.displayAlign;
	}

	public int GetWidth()
	{
		return this.width;
	}

	public int GetHeight()
	{
		return this.height;
	}

	public muh GetKeepWithNext()
	{
		return this.keepWithNext;
	}

	public muh GetKeepWithPrevious()
	{
		return this.keepWithPrevious;
	}

	public muh GetKeepTogether()
	{
		return this.keepTogether;
	}

	public SpatialNode GetInlineProgression()
	{
		return this.inlineProgression;
	}

	public int GetOverflow()
	{
		return this.overflow;
	}

	/// <summary>
	/// Returns the integer resolved from the stored orientation object, not the object itself.
	/// </summary>
	public int GetReferenceOrientation()
	{
		return this.referenceOrientation.__n86ec2dfa1ee071e59e6eacaa();
	}

	public int GetSpan()
	{
		return this.span;
	}

	public int GetDisableColumnBalancing()
	{
		return this.disableColumnBalancing;
	}

	public INodeRef GetPrimaryNode()
	{
		return this.nodeSet.__n9e43d9be65dfc52279a4f926();
	}

	public INodeRef GetSecondaryNode()
	{
		return this.nodeSet.__n8703480b6db683138f314aa7();
	}

	public IRootBlock GetRoot()
	{
		return this.nodeSet.__n0f69143e043394639b48781d();
	}

	public INodeRef __n27a50b3ec05c7c92fcac97c9()
	{
		return this.nodeSet.__n27a50b3ec05c7c92fcac97c9();
	}

	public INodeRef __nb56fdaadea44fafa56822e58()
	{
		return this.nodeSet.__nb56fdaadea44fafa56822e58();
	}

	public INodeRef GetQuinaryNode()
	{
		return this.nodeSet.__nc62fd916adc2157417888200();
	}

	public INodeTree GetTree()
	{
		return this.nodeSet.__n259de51c94158f47a7b30f17();
	}

	public override string GetElementName()
	{
		return StringTable.bjbg(391545427);
	}

	public override int GetElementType()
	{
		return 4;
	}

	public IBoxMetrics GetBlockInfo()
	{
		return this.blockInfo;
	}

	public int GetColumnCount()
	{
		return this.columnCount;
	}

	public int GetDepth()
	{
		return this.depth;
	}

	public void SetDepth(int value)
	{
		this.depth = value;
	}

	public bool HasFlag298()
	{
		return this.flag298;
	}

	public bool HasFlag302()
	{
		return this.flag302;
	}

	public tbk GetResourceSource()
	{
		// Returns null when there is no holder or cetl() is true; otherwise returns the holder's
		// cetm() result.
		if (this.resourceHolder != null && !this.resourceHolder.cetl())
		{
			return this.resourceHolder.cetm();
		}
		return null;
	}

	protected eet kind;

	private ihp owner;

	private gwo parent;

	protected kmv context;

	private SpatialNode flowAssignment;

	private int width;

	private int height;

	private int displayAlign;

	private SpatialNode inlineProgression;

	private muh keepTogether;

	private muh keepWithNext;

	private muh keepWithPrevious;

	private int overflow;

	private IBoxMetrics referenceOrientation;

	private int span;

	private int disableColumnBalancing;

	private tmr nodeSet;

	private IBoxMetrics blockInfo;

	private int columnCount;

	private iuf resourceHolder;

	private bool flag298;

	private bool flag302;

	private IBoxMetrics borderInfo;

	private int sizeInfo;

	private int boxSizing;

	private int level;

	private int depth;

	private ste styleSet;

	private zyj layoutInfo;

	/// <summary>
	/// Written by HandleAttribute and read by Finish; it starts false for each instance.
	/// </summary>
	private bool hasChild;
}
