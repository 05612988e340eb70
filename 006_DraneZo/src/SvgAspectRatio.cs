using System.Runtime.InteropServices;

/// <summary>
/// A class implementing the SVGPreserveAspectRatio interface.
/// </summary>
[ComVisible(true), Scriptable, Tag("SVGPreserveAspectRatio"), Scope(ElementKind.Svg)]
internal sealed class SvgAspectRatio : FlaggedDisposable
{
    private ushort meetOrSlice;
    private ushort align;

    internal SvgAspectRatio(ushort align, ushort meetOrSlice)
    {
        this.align = align;
        this.meetOrSlice = meetOrSlice;
    }

    /// <summary>
    /// Get or Set the align value for the SVGPreserveAspectRatio.
    /// </summary>
    [Tag("align")]
    public ushort Align
    {
        get => align;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            if (value != 0 && value <= 10)
                ObservableModel.ObservableExtensions.SetProperty(this, ref align, value, StringDecoder2.GetString(1580722963));
        }
    }

    /// <summary>
    /// Get or Set the meetOrSlice value for the SVGPreserveAspectRatio.
    /// </summary>
    [Tag("meetOrSlice")]
    public ushort MeetOrSlice
    {
        get => meetOrSlice;
        set
        {
            if (IsShared())
                ThrowHelper.ThrowError7();
            if (value != 0 && value <= 2)
                ObservableModel.ObservableExtensions.SetProperty(this, ref meetOrSlice, value, StringDecoder2.GetString(1580336646));
        }
    }

    internal override object CreateInstance() => new SvgAspectRatio(align, meetOrSlice);

    public override string ToString() => SerializerRegistry.Serialize(this);
}
