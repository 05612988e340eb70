/*
 * Exposes an element registered under the DomName SVGFEColorMatrixElement to script. The
 * constructor binds eight attribute objects to this element, most keyed by names from
 * StringTable5, and each public property returns the matching attribute's animated value. No value
 * is cached here.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGFEColorMatrixElement")]
[Priority(PriorityLevel.NoUpdates)]
internal sealed class ElementKind02 : SvgElement, ISvgPrimitiveAttributes
{
    private readonly TableAttribute values;
    private readonly AnimatedLength2 x;
    private readonly AnimatedLength2 y;
    private readonly AnimatedLength2 width;
    private readonly AnimatedLength2 height;
    private readonly AttributeValue3 result;
    private readonly AttributeValue3 in1;
    private readonly NameCodeMapBase type;

    internal ElementKind02(ElementContext2 context, DocumentContext document)
        : base(context, document)
    {
        // x and y pass the same second lookup key to AnimatedLength2, and width and height share
        // another, so each pair differs only in its first key.
        values = new TableAttribute(this, StringTable5.Lookup(-844928203));
        x = new AnimatedLength2(this, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844703343));
        y = new AnimatedLength2(this, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844703343));
        width = new AnimatedLength2(this, StringTable5.Lookup(-844738425), StringTable5.Lookup(-844745428));
        height = new AnimatedLength2(this, StringTable5.Lookup(-844736841), StringTable5.Lookup(-844745428));
        result = new AttributeValue3(this, StringTable5.Lookup(-845014896));
        in1 = new AttributeValue3(this, StringTable5.Lookup(-844740166));
        // type is the only attribute built from a dedicated subclass, which takes just the element
        // and no lookup key.
        type = new ColorMatrixAttribute(this);
    }

    /// <summary>
    /// Each getter calls GetAnimatedValue on every read, so callers see the attribute's current
    /// animated state.
    /// </summary>
    public LengthValue4 X => x.GetAnimatedValue();

    public LengthValue4 Y => y.GetAnimatedValue();

    public LengthValue4 Width => width.GetAnimatedValue();

    public LengthValue4 Height => height.GetAnimatedValue();

    public AnimatedString Result => result.GetAnimatedValue();

    [DomName("in1")]
    public AnimatedString Input1 => in1.GetAnimatedValue();

    [DomName("type")]
    public AdjustValue Type => type.GetAnimatedValue();

    [DomName("values")]
    public NumberList Values => values.GetAnimatedValue();
}
