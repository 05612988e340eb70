/*
 * Base class for appliers that turn a ParseResult into element settings on a shared ScriptWriter.
 * Apply checks its argument for null and calls the abstract ApplyTo. Subclasses call Process,
 * which works out fill, stroke and pattern flags from the item chain, builds a ReportOptions
 * through CreateTarget, fills in colour ids, border, style and visibility, and then calls
 * context.BeginElement. Colours become ids through context.ResolveId, and a null colour gives a
 * null id.
 */
using System.Drawing.Drawing2D;

internal abstract class StyleApplier3
{
    protected ScriptWriter context;

    public abstract void ApplyTo(ParseResult arg);

    public StyleApplier3(ScriptWriter edits)
    {
        context = edits;
    }

    public virtual void Apply(ParseResult obj)
    {
        ValidationHelpers.ThrowIfNull(obj, StringDecoder2.GetString(1580711787));
        ApplyTo(obj);
    }

    protected string ResolveName(RgbaColor scsObj)
    {
        if (scsObj == null)
        {
            return null;
        }

        string name = context.ResolveId(ImageTools.ToColorF(scsObj));
        return name;
    }

    private void FillInfo(ParseResult key, ReportOptions info)
    {
        // fillable is not null here, because Process returns before calling this whenever GetFlags
        // returns None, which covers the case where the item is not an ItemListener.
        ItemListener fillable = null;
        object obj = key.gjvx().gjvx();
        fillable = obj as ItemListener;
        if ((info.GetLegend() & ElementFlags.Fill) == ElementFlags.Fill)
        {
            string name = ResolveName(ImageTools.ResolveDefaultColor(key, ElementFlags.Fill));
            if (name != null)
            {
                info.SetTitle(name);
                // The border is 0 for FillMode.Alternate and 1 for any other mode.
                info.SetBorder((glu)((fillable.fcva() != FillMode.Alternate) ? 1 : 0));
            }
        }

        if ((info.GetLegend() & ElementFlags.Stroke) == ElementFlags.Stroke)
        {
            string name2 = ResolveName(ImageTools.ResolveDefaultColor(key, ElementFlags.Stroke));
            if (name2 != null)
            {
                info.SetLabel(name2);
                info.SetStyle(fillable.fcuy());
            }
        }

        // The enabled flag sets the visibility here, and Process later ANDs it with implicitFill.
        info.SetVisible(((EnabledFlag2)key.gjvx()).IsEnabled());
    }

    /// <summary>
    /// Returns None unless the inner item is an ItemListener. Fill and Stroke are added when the
    /// matching member is set, and Pattern when the listener's parent LayoutBox points back to this
    /// same listener.
    /// </summary>
    private static ElementFlags GetFlags(EnabledFlag2 obj)
    {
        ElementFlags result = ElementFlags.None;
        if (obj.gjvx() == null || !(obj.gjvx() is ItemListener))
        {
            return ElementFlags.None;
        }

        if (((ItemListener)obj.gjvx()).fcuw() != null)
        {
            result |= ElementFlags.Fill;
        }

        if (((ItemListener)obj.gjvx()).fcuy() != null)
        {
            result |= ElementFlags.Stroke;
        }

        ItemListener fillable = obj.gjvx() as ItemListener;
        LayoutBox pattern = fillable.gjvx() as LayoutBox;
        if (pattern != null && pattern.__n9706d7f453362f6b42adca51() == fillable)
        {
            result |= ElementFlags.Pattern;
        }

        return result;
    }

    protected void Process(ParseResult key)
    {
        EnabledFlag2 obj = key.gjvx() as EnabledFlag2;
        bool forStroke = ImageTools.StartsWithItem(obj, key);
        ItemListener stroke = obj.gjvx() as ItemListener;
        bool linkedStroke = forStroke && ImageTools.StartsWithItem(stroke, obj);
        bool implicitFill = ImageTools.EndsWithItem(obj, key);
        ElementFlags flags = GetFlags(obj);
        if (flags == ElementFlags.None)
        {
            return;
        }

        // CreateTarget must be overridden, because the base version throws.
        ReportOptions info = CreateTarget(key, flags);
        // If ImageTools.zmx is thrown while filling or beginning the element, it is caught and
        // Process returns normally.
        try
        {
            FillInfo(key, info);
            info.SetVisible(info.GetVisible() & implicitFill);
            context.BeginElement(info, forStroke, linkedStroke);
        }
        catch (ImageTools.zmx)
        {
        }
    }

    protected virtual ReportOptions CreateTarget(ParseResult target, ElementFlags flags)
    {
        throw new System.NotImplementedException(StringDecoder2.GetString(1580710370));
    }
}
