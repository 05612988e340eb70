/// <summary>
/// A plain mutable holder for the objects and flags that one conversion works with, such as its
/// position source, palette, emitter and context, along with enabled and completed flags. Each
/// getter returns the value last stored, and each setter overwrites it without validation or
/// copying. References are shared with the caller, and every field reads as null or false until it
/// is set.
/// </summary>
internal sealed class ConversionState
{
    private IPositionSource positionSource;
    private bool enabled;
    private string name;
    private Palette palette;
    private ISourceEmitter emitter;
    private bool completed;
    private Context2 context;

    internal IPositionSource GetPositionSource()
    {
        return positionSource;
    }

    internal void SetPositionSource(IPositionSource value)
    {
        positionSource = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal Palette GetPalette()
    {
        return palette;
    }

    internal void SetPalette(Palette value)
    {
        palette = value;
    }

    internal ISourceEmitter GetEmitter()
    {
        return emitter;
    }

    internal void SetEmitter(ISourceEmitter value)
    {
        emitter = value;
    }

    internal bool IsCompleted()
    {
        return completed;
    }

    internal void SetCompleted(bool value)
    {
        completed = value;
    }

    internal Context2 GetContext()
    {
        return context;
    }

    internal void SetContext(Context2 value)
    {
        context = value;
    }
}
