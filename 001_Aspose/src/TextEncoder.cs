/// <summary>
/// NamedRangeSource variant whose two constructors pass their arguments straight to the base class.
/// It overrides only key derivation.
/// </summary>
internal sealed class TextEncoder : NamedRangeSource
{
    public TextEncoder(char[] chars, byte[] data, int size)
        : base(chars, data, size)
    {
    }

    public TextEncoder(char[] chars, FunctionWrapper function)
        : base(chars, function)
    {
    }

    /// <summary>
    /// Builds a new CounterModeDeriver on every call from the inherited asoy, Salt and aspa, then
    /// derives the key from the text and its CipherNames.bbmd value.
    /// </summary>
    internal override ByteBuffer9 DeriveKey(string text)
    {
        CounterModeDeriver deriver = new CounterModeDeriver();
        deriver.CreateKeyAndIv(Encodings.bfep(asoy), Salt, aspa);
        return deriver.CreateKey(text, CipherNames.bbmd(text));
    }
}
