/*
 * Holds three small classes: a wrapper that stores an extra context after the base constructor
 * runs, a node type that hands itself to a visitor and can copy itself, and a converter that turns
 * four-byte pixels into one four-byte float luminance per pixel.
 */
#pragma warning disable
internal sealed class ResourceContext : jru
{
    internal ResourceContext(vqo source, hvw context) : base(source)
    {
        athc = context;
    }
}

internal sealed partial class CloneableNode : jgv
{
    internal override void Accept(RunnableBase visitor)
    {
        visitor.__n9d13488bd8c6241fdc2266dd(this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override int Kind()
    {
        return 3;
    }

    public CloneableNode CloneNode()
    {
        return (CloneableNode)__n47965e60817e143b88e39ca2(true, cwya);
    }

    internal override khz Clone(bool deep, RunContext context)
    {
        // cwyh() is called on the source node before the copy exists; the copy is then built with
        // the given context and filled from this node.
        cwyh();
        CloneableNode copy = new CloneableNode(context);
        copy.__ndc903a2adb19e2615c76401d(this);
        return copy;
    }
}

internal sealed class RgbLuminanceConverter : ala
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            // Each source row starts aher bytes after the previous one, while the destination
            // steps by destinationStride; every pixel reads four bytes, skips the fourth, and
            // writes four float bytes, so input 255, 255, 255 gives 255.0f because the weights sum
            // to 1.
            int sourceIndex = sourceOffset + aher * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                sourceIndex++;
                byte[] luminance = System.BitConverter.GetBytes(0.2126f * third + 0.7152f * second + 0.0722f * first);
                System.Buffer.BlockCopy(luminance, 0, destination, destinationIndex, luminance.Length);
                destinationIndex += luminance.Length;
            }
        }
    }
}
#pragma warning restore
