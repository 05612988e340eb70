/// <summary>
/// Keeps an element's first child and the integer read from its second child.
/// </summary>
internal sealed class SegmentArgs
{
    internal readonly AsnElement start;
    internal readonly int length;

    internal SegmentArgs(AsnElement valueMatrix)
    {
        this.start = valueMatrix[0];
        this.length = valueMatrix[1].ReadIntegerContent();
    }
}
