/// <summary>
/// Loads a resource for a key through a subclass's ReadSource, reporting any exception through
/// ThrowHelper2 with the key owner's name and returning null after that. Text that was read goes to
/// DocumentLoader5.LoadDocument when the owner has no matching tag entry, and to
/// LoadFallbackDocument otherwise.
/// </summary>
internal abstract class GuardedOperation2 : IConverterPair
{
    public abstract ResourceKey2 CreateResult(string name, NamedSet set);

    protected abstract string ReadSource(
        Context6 context,
        ResourceKey2 key);

    public ExpressionBase2 LoadResource(
        Context6 context,
        ResourceKey2 key)
    {
        string text;

        try
        {
            text = ReadSource(context, key);
        }
        catch (System.Exception)
        {
            ThrowHelper2.ThrowWrappedWithCause(context, (ScriptValue2)string.Format("/Type (font) is not present in t|he font dictionary: {0}.", key.GetOwner().GetName()), default(SourceRange));

            return null;
        }

        if (!TagExtensions.HasMatchingEntry(key.GetOwner()))
        {
            return DocumentLoader5.LoadDocument(context, key, text);
        }

        return DocumentLoader5.LoadFallbackDocument(context, key, text);
    }
}
