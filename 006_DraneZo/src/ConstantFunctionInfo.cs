/// <summary>
/// EncodedSource variant whose kind is a fixed decoded string and which always reports itself as
/// supported.
/// </summary>
internal sealed class ConstantFunctionInfo : EncodedSource
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKind()
    {
        return StringDecoder2.GetString(1580375112);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsSupported()
    {
        return true;
    }
}
