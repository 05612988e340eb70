/// <summary>
/// Forwards GetCipher and TransformBlock to an inner IBuilder2 that is chosen once, at
/// construction. The string constructor leaves the choice to CipherFactory. The identifier
/// constructors build an EncryptingTransform from a parameter pair for ChartKey008, or a
/// SecureTransformer for ChartKey002, and throw ArgumentException for any other identifier.
/// </summary>
internal sealed class CipherWrapper2 : IBuilder2
{
private readonly IBuilder2 inner;
public CipherWrapper2(string algorithm, CipherParameters parameters)
{
    inner = CipherFactory.Create(algorithm, parameters);
}
public CipherWrapper2(ObjectIdentifier algorithm, CipherParameters parameters) : this(algorithm, (WritableContent)null, parameters)
{
}
public CipherWrapper2(ObjectIdentifier algorithm, WritableContent algorithmParameters, CipherParameters parameters)
{
    if (ChartRecordKeys.ChartKey008.IsSameAs((BinaryObject)algorithm))
    {
        // The algorithm parameters must convert to an AlgorithmPairSet; its first expression and
        // the resolved second expression go to EncryptingTransform.
        AlgorithmPairSet pair = AlgorithmPairSet.FromObject((object)algorithmParameters);
        FunctionWrapper second = pair.GetSecond();
        // When the second element's expression matches ChartKey009, the wrapped parent of that
        // element supplies the expression instead.
        if (ChartRecordKeys.ChartKey009.IsSameAs((BinaryObject)second.GetExpression()))
        {
            second = FunctionWrapper.Wrap((object)second.GetParent());
        }
        inner = new EncryptingTransform(false, parameters, pair.GetFirst().GetExpression(), second.GetExpression());
        return;
    }
    if (ChartRecordKeys.ChartKey002.IsSameAs((BinaryObject)algorithm))
    {
        inner = new SecureTransformer(false, parameters);
        return;
    }
    string message = StringTable.GetString(-301801551);
    ObjectIdentifier identifier = algorithm;
    string name;
    // For a null identifier the message carries no name, because concatenating null appends
    // nothing.
    if (algorithm == null)
    {
        name = null;
    }
    else
    {
        name = identifier.ToString();
    }
    throw new System.ArgumentException(message + name);
}
public object GetCipher()
{
    return inner.GetCipher();
}
public IByteReader TransformBlock(byte[] data, int offset, int count)
{
    return inner.TransformBlock(data, offset, count);
}
}
