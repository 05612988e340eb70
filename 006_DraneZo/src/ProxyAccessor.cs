/// <summary>
/// Forwards each render-state property (line count, style, enabled flag, offset, level and theme)
/// to the object GetTarget returns, and adds no state or checks of its own; every getter and setter
/// is a single forwarded call.
/// </summary>
internal sealed class ProxyAccessor : ProxyBase, IRenderState, IWatchable, ITreeWalker2, IMarker, System.IDisposable
{
    [System.Runtime.CompilerServices.SpecialName]
    public int GetLineCount()
    {
        // GetTarget is called and cast to IRenderState on every access, so a replaced target takes
        // effect at once, and a target without that interface throws InvalidCastException.
        return ((IRenderState)this.GetTarget()).GetLineCount();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLineCount(int value)
    {
        ((IRenderState)this.GetTarget()).SetLineCount(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ChannelId GetStyle()
    {
        return ((IRenderState)this.GetTarget()).GetStyle();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetStyle(ChannelId value)
    {
        ((IRenderState)this.GetTarget()).SetStyle(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled2()
    {
        return ((IRenderState)this.GetTarget()).IsEnabled2();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetEnabled(bool value)
    {
        ((IRenderState)this.GetTarget()).SetEnabled(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetOffset()
    {
        return ((IRenderState)this.GetTarget()).GetOffset();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOffset(int value)
    {
        ((IRenderState)this.GetTarget()).SetOffset(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetLevel()
    {
        return ((IRenderState)this.GetTarget()).GetLevel();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLevel(int value)
    {
        ((IRenderState)this.GetTarget()).SetLevel(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ChannelId GetTheme()
    {
        return ((IRenderState)this.GetTarget()).GetTheme();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetTheme(ChannelId value)
    {
        ((IRenderState)this.GetTarget()).SetTheme(value);
    }
}
