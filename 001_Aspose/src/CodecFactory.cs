/// <summary>
/// Both methods read the expression from the given FunctionWrapper and pass it on: OpenFile builds
/// an IByteStream with BinaryHelper, and OpenReader builds an AlgorithmSpec by id with
/// CipherFactory3.
/// </summary>
internal sealed class CodecFactory : IFileProvider
{
    public CodecFactory()
    {
    }

    public IByteStream OpenFile(FunctionWrapper function)
    {
        return BinaryHelper.CreateStream(function.GetExpression());
    }

    public AlgorithmSpec OpenReader(FunctionWrapper function)
    {
        return CipherFactory3.CreateTransformById(function.GetExpression());
    }
}
