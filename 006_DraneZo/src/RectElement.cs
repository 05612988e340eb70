/*
 * Exposes a rectangle element's x, y, width, height, rx and ry to scripts as animated lengths.
 * Each wrapper is created the first time its property is read and then cached in its field, so
 * attributes that are never read never get a wrapper. Every later read goes straight to
 * GetAnimatedValue on the cached wrapper.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementAttribute]
[BindingName("SVGRectElement")]
[ComPolicy(CompatibilityMode.Full)]
internal sealed class RectElement : SvgElementBase
{
    private AnimatedLength x;

    private AnimatedLength y;

    private AnimatedLength width;

    private AnimatedLength height;

    private AnimatedLength rx;

    private AnimatedLength ry;

    [BindingName("x")]
    public SvgLength X
    {
        get
        {
            // On first read the field is null, so the wrapper is built, tied to this element with
            // the Length unit, and kept; each of the other five properties repeats this pattern
            // with its own table string.
            if (this.x == null)
            {
                this.x = new AnimatedLength(this, StringTable.Get(-293228700), AnimationUnit.Length);
            }
            return this.x.GetAnimatedValue();
        }
    }

    [BindingName("y")]
    public SvgLength Y
    {
        get
        {
            if (this.y == null)
            {
                this.y = new AnimatedLength(this, StringTable.Get(-293228687), AnimationUnit.Length);
            }
            return this.y.GetAnimatedValue();
        }
    }

    [BindingName("width")]
    public SvgLength Width
    {
        get
        {
            if (this.width == null)
            {
                this.width = new AnimatedLength(this, StringTable.Get(-293240685), AnimationUnit.Length);
            }
            return this.width.GetAnimatedValue();
        }
    }

    [BindingName("height")]
    public SvgLength Height
    {
        get
        {
            if (this.height == null)
            {
                this.height = new AnimatedLength(this, StringTable.Get(-293239101), AnimationUnit.Length);
            }
            return this.height.GetAnimatedValue();
        }
    }

    [BindingName("rx")]
    public SvgLength Rx
    {
        get
        {
            if (this.rx == null)
            {
                // rx and ry use the same Length unit as the position and size properties, so all
                // six values come back as SvgLength.
                this.rx = new AnimatedLength(this, StringTable.Get(-293546080), AnimationUnit.Length);
            }
            return this.rx.GetAnimatedValue();
        }
    }

    [BindingName("ry")]
    public SvgLength Ry
    {
        get
        {
            if (this.ry == null)
            {
                this.ry = new AnimatedLength(this, StringTable.Get(-293546055), AnimationUnit.Length);
            }
            return this.ry.GetAnimatedValue();
        }
    }
}
