/*
 * Each call hands out a new NullLogger2 as the validation sink.
 */
#nullable disable

internal sealed class DefaultFactory3 : IXmlSource
{
    public IValidationSink __n6fd0fc3a094f90adce1a8832()
    {
        return new NullLogger2();
    }
}
