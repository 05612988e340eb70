/*
 * Holds one shape's drawing state, including transform, stroke and line settings, opacity,
 * pattern, mask, filter, effect, insets and visibility, each with getter and setter methods.
 * Transform, Outline and Gradient are built lazily by BoundsFactory from the options on first
 * read. Clone copies the settings into a new object with the same options and clones the
 * transform, the outline, and any pattern or mask. Reset walks items reached through IRangeCursor.
 * It disposes a pattern or mask image only when no item reached holds an image with the same key.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ShapeProperties : ChainableItem, IStyleSheet, IRangeCursor, IHandlerRegistry, System.ICloneable, System.IDisposable
{
    private IMatrixTransform transform;

    private RenderingIntent2 stroke;

    private double opacity;

    private LineCap3 clip;

    private cer shadow;

    private float[] dashPattern;

    private abok outline;

    private IPathContext gradient;

    private ITypedValue pattern;

    private ITypedValue mask;

    private BlendMode4 font;

    private INullableFlags margin;

    private bool visible;

    /// <summary>
    /// Line width starts at 10. Miter limit, scale, rotation and both insets start at 1. Opacity
    /// starts at 0 and visible at false, as field defaults.
    /// </summary>
    private float lineWidth = 10f;

    private float miterLimit = 1f;

    /// <summary>
    /// Each instance starts with its own two converters; Clone replaces them with the source's.
    /// </summary>
    private IBufferOperations filter = new ColorSpaceConverter2();

    private IBufferOperations effect = new ColorSpaceConverter2();

    private float scale = 1f;

    private float rotation = 1f;

    private float topInset = 1f;

    private float bottomInset = 1f;

    public ShapeProperties(BoundsOptions options)
        : base(options)
    {
    }

    public override object Clone()
    {
        ShapeProperties copy = new ShapeProperties(this.GetOptions());
        // Calling Transform() and Outline() here first creates them on the source if they are
        // absent.
        copy.transform = this.Transform().Clone();
        copy.opacity = this.Opacity();
        copy.clip = this.Clip();
        // The dash array is assigned, not copied, so source and copy share one array and an edit
        // to its elements shows in both.
        copy.dashPattern = this.DashPattern();
        copy.shadow = this.Shadow();
        copy.miterLimit = this.MiterLimit();
        copy.lineWidth = this.LineWidth();
        copy.stroke = this.Stroke();
        copy.outline = this.Outline().Clone();
        // Pattern and mask are cloned only when present. The gradient is not copied, so the copy
        // builds its own on its first Gradient() call.
        if (this.Pattern() != null)
        {
            copy.pattern = this.Pattern().Clone();
        }
        if (this.Mask() != null)
        {
            copy.mask = this.Mask().Clone();
        }
        // Filter and effect are assigned as they are, with no Clone call.
        copy.filter = this.Filter();
        copy.effect = this.Effect();
        copy.rotation = this.Rotation();
        copy.scale = this.Scale();
        copy.topInset = this.GetTopInset();
        copy.bottomInset = this.GetBottomInset();
        copy.font = this.Font();
        copy.Margin(this.Margin());
        copy.Visible(this.Visible());
        return copy;
    }

    /// <summary>
    /// Empty; images are released through Reset instead.
    /// </summary>
    public override void Dispose()
    {

    }

    public IMatrixTransform Transform()
    {
        // Created from the options on first read and reused after that.
        if (this.transform == null)
        {
            this.transform = BoundsFactory.boxo(GetOptions());
        }
        return this.transform;
    }

    public bool Visible()
    {
        return visible;
    }

    public void Visible(bool value)
    {
        visible = value;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public RenderingIntent2 Stroke()
    {
        return this.stroke;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Stroke(RenderingIntent2 value)
    {
        this.stroke = value;
    }
    public BlendMode4 Font()
    {
        return this.font;
    }
    public void Font(BlendMode4 value)
    {
        this.font = value;
    }

    public double Opacity()
    {
        return this.opacity;
    }
    public void Opacity(double value)
    {
        this.opacity = value;
    }

    public LineCap3 Clip()
    {
        return this.clip;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void Clip(LineCap3 value)
    {
        this.clip = value;
    }
    public cer Shadow()
    {
        return this.shadow;
    }
    public void Shadow(cer value)
    {
        this.shadow = value;
    }

    public float[] DashPattern()
    {
        return this.dashPattern;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void DashPattern(float[] value)
    {
        this.dashPattern = value;
    }
    public float LineWidth()
    {
        return this.lineWidth;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void LineWidth(float value)
    {
        this.lineWidth = value;
    }
    public float MiterLimit()
    {
        return this.miterLimit;
    }
    public void MiterLimit(float value)
    {
        this.miterLimit = value;
    }
    public float Scale()
    {
        return this.scale;
    }
    public void Scale(float value)
    {
        this.scale = value;
    }
    public float Rotation()
    {
        return this.rotation;
    }
    public void Rotation(float value)
    {
        this.rotation = value;
    }
    public float GetTopInset()
    {
        return this.topInset;
    }
    public void SetTopInset(float value)
    {
        this.topInset = value;
    }
    public float GetBottomInset()
    {
        return this.bottomInset;
    }
    public void SetBottomInset(float value)
    {
        this.bottomInset = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public abok Outline()
    {
        // Works the same lazy way as Transform. Because Outline(abok) can store null, a null
        // stored there is rebuilt on the next read.
        if (this.outline == null)
        {
            this.outline = BoundsFactory.boxr(GetOptions());
        }
        return this.outline;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Outline(abok value)
    {
        this.outline = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IPathContext Gradient()
    {
        if (this.gradient == null)
        {
            this.gradient = BoundsFactory.boxq(GetOptions());
        }
        return this.gradient;
    }
    public void Gradient(IPathContext value)
    {
        this.gradient = value;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public ITypedValue Pattern()
    {
        return this.pattern;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Pattern(ITypedValue value)
    {
        this.pattern = value;
    }
    public ITypedValue Mask()
    {
        return this.mask;
    }
    public void Mask(ITypedValue value)
    {
        this.mask = value;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public IBufferOperations Filter()
    {
        return this.filter;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Filter(IBufferOperations value)
    {
        this.filter = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public IBufferOperations Effect()
    {
        return this.effect;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Effect(IBufferOperations value)
    {
        this.effect = value;
    }
    public INullableFlags Margin()
    {
        return this.margin;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void Margin(INullableFlags value)
    {
        this.margin = value;
    }

    public void Reset()
    {
        // Mask and pattern are handled the same way, each on its own; a value that is not abgx is
        // left alone.
        if (this.Mask() is abgx)
        {
            abgx image = this.Mask() as abgx;
            IRangeCursor cursor = this;
            bool shared = false;
            // Moves with SeekLast while IsAtStart stays true, and stops at the first item whose
            // image has an equal key. Every item reached must implement IStyleSheet, or the cast
            // throws.
            while (cursor.IsAtStart())
            {
                cursor = cursor.SeekLast();
                abgx other = ((IStyleSheet)cursor).Mask() as abgx;
                if (other != null && other.__n92fba223ca542b81067c49b1() == image.__n92fba223ca542b81067c49b1())
                {
                    shared = true;
                    break;
                }
            }
            // Disposed only when no item reached shares the key, so an image still held elsewhere
            // in the chain is kept.
            if (!shared)
            {
                image.Dispose();
            }
        }
        if (this.Pattern() is abgx)
        {
            abgx image = this.Pattern() as abgx;
            IRangeCursor cursor = this;
            bool shared = false;
            while (cursor.IsAtStart())
            {
                cursor = cursor.SeekLast();
                abgx other = ((IStyleSheet)cursor).Pattern() as abgx;
                if (other != null && other.__n92fba223ca542b81067c49b1() == image.__n92fba223ca542b81067c49b1())
                {
                    shared = true;
                    break;
                }
            }
            if (!shared)
            {
                image.Dispose();
            }
        }
    }
}
