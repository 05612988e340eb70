/// <summary>
/// Node of kind 12 holding one integer index; emitting writes that index to a sub-writer obtained
/// from the output, and Clone copies only the index.
/// </summary>
internal sealed class ChildSelector2 : ResourceBase2
{
    internal int index;
    internal ChildSelector2(int A)
        : base((NodeKind13)12)
    {
        index = A;
    }

    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter cg)
    {
        OutputWriter rt = cg.cgwc(StringDecoder2.GetString(1579581593));
        rt.cgwf(index);
    }

    internal override ResourceBase2 Clone()
    {
        ResourceBase2 cmt2 = new ChildSelector2(index);
        return cmt2;
    }
}
