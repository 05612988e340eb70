/*
 * Reads a filter primitive's input, layout and region values once from an AttributeReader and then
 * serves them through getters. ReadAttributes must run before any getter; until it does, reference
 * fields are null and integers are zero. Subclasses supply a default input, which GetInput uses
 * when the stored input carries code 9. The node accepts no values, and it hands each pushed child
 * a visitor callback instead of stacking that child.
 */
using System.Collections.Generic;

internal abstract class FilterPrimitiveBase : ElementModel, ILayoutBox, IRenderable2, IRendererProvider
{
    private StyleSource renderer;
    private ParentRef parentNode;
    private FilterInput input;
    private int primitiveIndex;
    private FilterInput outputValue;
    private FilterInputList inputs;
    private FilterInput margin;
    private FilterInput border;
    private int right;
    private int kernelHeight;
    private FilterInput bounds;
    private string label;
    private FilterInputList source;
    private Point2D startPoint;
    private Point2D endPoint;
    private Region filterRegion;
    private int order;
    private int left;
    private int bottom;
    private FilterInput padding;
    private string identifier;
    private RenderTarget renderTarget;

    public abstract int __n67feba382c1d7af7fb9a0a58();

    public abstract int __ncac4f7cf31e3f78627ad0ca8();

    public abstract int __n67feba382c1d7af7fb9a0a58(int value);

    public abstract int __ncac4f7cf31e3f78627ad0ca8(int value);

    public abstract FilterInput GetDefaultInput();

    /// <summary>
    /// Each value is fetched from cbxg by a fixed integer key and converted with the accessor that
    /// matches the field's type. Each call overwrites every field, so a second reader replaces all
    /// earlier values.
    /// </summary>
    public override void ReadAttributes(AttributeReader reader) {
        // The renderer is built from the reader as a whole through StyleSource.food, not from a
        // keyed value.
        this.renderer = StyleSource.food(reader);
        this.parentNode = reader.cbxv();
        this.input = reader.cbxg(3).__n78e4c32e5fb1eb839dc56b98();
        this.primitiveIndex = reader.cbxg(4).__n66af14d1af4c35c5fb245841();
        this.outputValue = reader.cbxg(15).__n78e4c32e5fb1eb839dc56b98();
        this.inputs = reader.cbxg(17).__n89b2618796673064674567cd();
        this.margin = reader.cbxg(78).__n78e4c32e5fb1eb839dc56b98();
        this.border = reader.cbxg(80).__n78e4c32e5fb1eb839dc56b98();
        this.right = reader.cbxg(87).__n66af14d1af4c35c5fb245841();
        this.kernelHeight = reader.cbxg(88).__n66af14d1af4c35c5fb245841();
        this.bounds = reader.cbxg(115).__n78e4c32e5fb1eb839dc56b98();
        this.label = reader.cbxg(122).__n0357113b9af4ea8887b1a4d7();
        this.source = reader.cbxg(127).__n89b2618796673064674567cd();
        this.startPoint = reader.cbxg(132).__nd5bbccec8de184586ec04a9b();
        this.endPoint = reader.cbxg(133).__nd5bbccec8de184586ec04a9b();
        this.filterRegion = reader.cbxg(144).__n66c87c32a4a16edb61f61fcc();
        this.order = reader.cbxg(169).__n66af14d1af4c35c5fb245841();
        this.left = reader.cbxg(215).__n66af14d1af4c35c5fb245841();
        this.bottom = reader.cbxg(245).__n66af14d1af4c35c5fb245841();
        this.padding = reader.cbxg(264).__n78e4c32e5fb1eb839dc56b98();
        // The identifier is read only when btuc().cqqh() is true; otherwise it keeps its previous
        // value, which is null on a new object. An identifier read as null or empty is reported to
        // btuh() together with this element.
        if (this.btuc().cqqh())
        {
            this.identifier = reader.cbxg(274).__n0357113b9af4ea8887b1a4d7();
            if (string.IsNullOrEmpty(this.identifier))
            {
                this.btuh().__n98a0b6d9066b7b0e304be766(this, this.__n9b4f82ec2b0e3036d4a07fae(), this.btub());
            }
        }
    }

    public StyleSource GetRenderer()
    {
        return this.renderer;
    }

    /// <summary>
    /// Returns the label read from key 122.
    /// </summary>
    public override string __n19bae1b47848842eddea9b6b()
    {
        return this.label;
    }

    public ParentRef GetParentNode()
    {
        return this.parentNode;
    }

    public Region GetFilterRegion()
    {
        return this.filterRegion;
    }

    public FilterInputList GetSource()
    {
        return this.source;
    }

    public FilterInputList __na2275014815e27cadeab8e20()
    {
        return this.inputs;
    }

    public FilterInput GetBounds()
    {
        return this.bounds;
    }

    public FilterInput GetPadding()
    {
        return this.padding;
    }

    public FilterInput GetMargin()
    {
        return this.margin;
    }

    public FilterInput GetBorder()
    {
        return this.border;
    }

    public int GetLeft()
    {
        return this.left;
    }

    public int __n6e7f29530b087343075eddd4()
    {
        return this.order;
    }

    public int GetRight()
    {
        return this.right;
    }

    public int GetBottom()
    {
        return this.bottom;
    }

    /// <summary>
    /// Code 9 on the stored input defers to the subclass's GetDefaultInput, and a null default
    /// falls back to the stored input. The stored input must be non-null, because its code is read
    /// first.
    /// </summary>
    public FilterInput GetInput()
    {
        if (this.input.__n66af14d1af4c35c5fb245841() == 9)
        {
            FilterInput defaultInput = this.GetDefaultInput();
            if (defaultInput != null)
            {
                return defaultInput;
            }
        }

        return this.input;
    }

    public int GetPrimitiveIndex()
    {
        return this.primitiveIndex;
    }

    public FilterInput GetOutputValue()
    {
        return this.outputValue;
    }

    public int GetKernelHeight()
    {
        return this.kernelHeight;
    }

    public Point2D GetStartPoint()
    {
        return this.startPoint;
    }

    public Point2D GetEndPoint()
    {
        return this.endPoint;
    }

    /// <summary>
    /// The target is only held here: GetRenderTarget returns the last target set, or null before
    /// any call.
    /// </summary>
    public override void SetRenderTarget(RenderTarget target)
    {
        this.renderTarget = target;
    }

    public RenderTarget GetRenderTarget()
    {
        return this.renderTarget;
    }

    public string GetIdentifier()
    {
        return this.identifier;
    }

    /// <summary>
    /// Rejects every value, whatever the argument.
    /// </summary>
    public override bool CanAccept(int value)
    {
        return false;
    }

    /// <summary>
    /// A non-null child is not pushed. Instead, csep is called on it with U+FFFC, the object
    /// replacement character, and with this node as visitor. The same stack instance comes back
    /// unchanged in every case, including a null child.
    /// </summary>
    protected override Stack<ChildNode> PushChildren(Stack<ChildNode> stack, ChildNode child)
    {
        if (child != null)
        {
            child.csep('\uFFFC', (IVisitor3)this);
        }

        return stack;
    }
}
