/*
 * Supplies a new FormUrlEncoder as the text encoder on each call.
 */
#nullable enable
internal sealed class DefaultFactory4 : BuilderBase, IElementSource
{
    public ITextEncoder GetSource()
    {
        return new FormUrlEncoder();
    }
}
