/// <summary>
/// Pairs an IColorMixer source with an arbitrary state object. Both are set once by the constructor
/// through private setters and are read through internal getters.
/// </summary>
internal sealed class ValueHolder22
{
    private IColorMixer source;
    private object state;

    public ValueHolder22(IColorMixer sourceParam, object stateParam)
    {
        SetSource(sourceParam);
        SetState(stateParam);
    }

    internal IColorMixer GetSource()
    {
        return source;
    }

    private void SetSource(IColorMixer sourceParam)
    {
        source = sourceParam;
    }

    internal object GetState()
    {
        return state;
    }

    private void SetState(object stateParam)
    {
        state = stateParam;
    }
}
