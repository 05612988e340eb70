/*
 * Holds an attribute name and an int array. GetValues and SetValues pass the same array reference
 * out and in without copying it.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class IntArrayAttribute : Attribute3
{
    internal int[] values;

    public IntArrayAttribute(SampleFormat format, AttrName name, int[] values) : base(format)
    {
        this.gfnd = name;
        this.values = values;
    }

    public int[] GetValues()
    {
        return this.values;
    }

    public void SetValues(int[] newValues)
    {
        this.values = newValues;
    }
}
