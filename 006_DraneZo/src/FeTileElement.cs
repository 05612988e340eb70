/*
 * Exposes the SVG feTile filter primitive as a DOM element with six attribute properties. The
 * constructor builds each attribute object once from StringTable2 names. Every property getter
 * then returns the same accessor call on its backing object: the nxf objects back X, Y, Width and
 * Height, and the qb objects back Result and In1.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGFETileElement")]
[ApiVersion(ApiVersionKind.Value)]
internal sealed class FeTileElement : ElementNode3, ISvgPrimitive
{
	private readonly nxf xAttribute;

	private readonly nxf yAttribute;

	private readonly nxf widthAttribute;

	private readonly nxf heightAttribute;

	private readonly qb resultAttribute;

	private readonly qb in1Attribute;

	internal FeTileElement(bxc ownerDocument, DocumentNode2 ownerNode) : base(ownerDocument, ownerNode)
	{
		// X and Y pass the same second StringTable2 entry, and Width and Height pass another, so
		// each pair shares that setting.
		this.xAttribute = new nxf(this, StringTable2.ezih(936643491), StringTable2.ezih(936684926));
		this.yAttribute = new nxf(this, StringTable2.ezih(936643510), StringTable2.ezih(936684926));
		this.widthAttribute = new nxf(this, StringTable2.ezih(936649812), StringTable2.ezih(936657281));
		this.heightAttribute = new nxf(this, StringTable2.ezih(936649220), StringTable2.ezih(936657281));
		this.resultAttribute = new qb(this, StringTable2.ezih(936406141));
		this.in1Attribute = new qb(this, StringTable2.ezih(936656151));
	}

	public gde X
	{
		get
		{
			return this.xAttribute.__nb2ad29ba93a5c32eaf47706f();
		}
	}

	public gde Y
	{
		get
		{
			return this.yAttribute.__nb2ad29ba93a5c32eaf47706f();
		}
	}

	public gde Width
	{
		get
		{
			return this.widthAttribute.__nb2ad29ba93a5c32eaf47706f();
		}
	}

	public gde Height
	{
		get
		{
			return this.heightAttribute.__nb2ad29ba93a5c32eaf47706f();
		}
	}

	public aapn Result
	{
		get
		{
			return this.resultAttribute.__nb2ad29ba93a5c32eaf47706f();
		}
	}

	/// <summary>
	/// DomName keeps the lowercase DOM name "in1" instead of the C# property name.
	/// </summary>
	[DomName("in1")]
	public aapn In1
	{
		get
		{
			return this.in1Attribute.__nb2ad29ba93a5c32eaf47706f();
		}
	}
}
