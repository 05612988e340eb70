/// <summary>
/// Subclasses wrap an input stream for decoding and accept olp parameters.
/// </summary>
abstract class CodecBase
{
    internal abstract System.IO.Stream CreateDecodeStream(System.IO.Stream p0);
    internal abstract void SetParameters(olp p0);
}
