internal abstract class TextOperation : TokenBase
{
    /// <summary>
    /// Abstract overrides force every subclass to redefine Match and Apply.
    /// </summary>
    public abstract override int Match(string text);
    public abstract override void Apply(ITextRenderer renderer);
}
