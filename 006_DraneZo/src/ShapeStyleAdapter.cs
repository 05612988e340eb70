/*
 * Exposes a node's shape style as six values that live in a LookupKey4 held by a CachedResult
 * rather than in the adapter's own fields. Each key-backed setter reads the current key and
 * returns early when the value is unchanged. Otherwise it writes the value into that key and
 * replaces settings with what SharedNmxProvider returns for the new key. The enabled flag is the
 * only value stored directly on the instance.
 */
using System;

internal sealed class ShapeStyleAdapter : EmptyMarker, IExtendedWriter, BlockBox, IContentWriter, IPropertySet, IDisposable
{
    /// <summary>
    /// Starts as DefaultSettings and is reassigned by each setter that changes a value.
    /// </summary>
    private CachedResult<LookupKey4> settings;
    private static readonly CachedResult<LookupKey4> DefaultSettings;
    private bool enabled;

    public ShapeStyleAdapter(NodeOptions options) : base(options)
    {
        settings = DefaultSettings;
    }

    /// <summary>
    /// Builds the default once per type, with the second and third numbers set to 1 and nothing
    /// else set.
    /// </summary>
    static ShapeStyleAdapter()
    {
        SharedNmxProvider provider = SharedNmxProvider.GetInstance();
        LookupKey4 key = default(LookupKey4);
        key.SetSecondNumber(1);
        key.SetThirdNumber(1);
        DefaultSettings = provider.Get(key);
    }

    public override bool __nd5552a3c53dfeadc20c3cb1b()
    {
        return true;
    }

    public int GetOffset()
    {
        return settings.apdl().GetFirstNumber();
    }

    /// <summary>
    /// Every key-backed setter below follows this pattern: an equal value makes no new provider
    /// lookup.
    /// </summary>
    public void __nf1b9a2f61c13a2811daac06a(int value)
    {
        LookupKey4 key = settings.apdl();
        if (key.GetFirstNumber() == value)
        {
            return;
        }
        key.SetFirstNumber(value);
        settings = SharedNmxProvider.GetInstance().Get(key);
    }

    public int __nabb1a53135a70d6c7c6223e5()
    {
        return settings.apdl().GetSecondNumber();
    }

    public void SetLevel(int value)
    {
        LookupKey4 key = settings.apdl();
        if (key.GetSecondNumber() == value)
        {
            return;
        }
        key.SetSecondNumber(value);
        settings = SharedNmxProvider.GetInstance().Get(key);
    }

    public int __n4ce58f0fa121749becd700a0()
    {
        return settings.apdl().GetThirdNumber();
    }

    public void SetLimit(int value)
    {
        LookupKey4 key = settings.apdl();
        if (key.GetThirdNumber() == value)
        {
            return;
        }
        key.SetThirdNumber(value);
        settings = SharedNmxProvider.GetInstance().Get(key);
    }

    internal CssValue GetFill()
    {
        return settings.apdl().GetFirstPart();
    }

    internal void SetFill(CssValue value)
    {
        LookupKey4 key = settings.apdl();
        // CssValue is compared with ==, which is reference equality unless CssValue overloads that
        // operator.
        if (key.GetFirstPart() == value)
        {
            return;
        }
        key.SetFirstPart(value);
        settings = SharedNmxProvider.GetInstance().Get(key);
    }

    public bool IsEnabled4()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public CssValue GetMode()
    {
        return settings.apdl().GetSecondPart();
    }

    public void SetMode(CssValue value)
    {
        LookupKey4 key = settings.apdl();
        if (key.GetSecondPart() == value)
        {
            return;
        }
        key.SetSecondPart(value);
        settings = SharedNmxProvider.GetInstance().Get(key);
    }

    public CssValue GetFallbackMode()
    {
        return settings.apdl().GetThirdPart();
    }

    public void SetFallbackMode(CssValue value)
    {
        LookupKey4 key = settings.apdl();
        if (key.GetThirdPart() == value)
        {
            return;
        }
        key.SetThirdPart(value);
        settings = SharedNmxProvider.GetInstance().Get(key);
    }

    public override NodeKind8 Font()
    {
        return NodeKind8.ShapeStyle;
    }
}
