/*
 * Holds an ImageBuffer and a name and reports them as two QualifiedName2 entries. Both entries
 * have an empty first part and the same trailing looked-up string. It has no child nodes.
 */
using System.Collections.Generic;

internal sealed class TargetedNode : IBlockProvider
{
    private ImageBuffer target;
    private string name;

    internal ImageBuffer GetTarget()
    {
        return this.target;
    }

    internal void SetTarget(ImageBuffer value)
    {
        this.target = value;
    }

    internal string GetName()
    {
        return this.name;
    }

    internal void SetName(string value)
    {
        this.name = value;
    }

    public QualifiedName2[] GetTables()
    {
        System.Collections.Generic.List<QualifiedName2> lInputs =
            new System.Collections.Generic.List<QualifiedName2>();

        // target.GetLabel() is called here, so GetTables throws if SetTarget was never called or
        // was given null; a null name is passed through unchanged.
        lInputs.Add(new QualifiedName2(
            string.Empty,
            StringTable5.Lookup(-844728622),
            this.target.GetLabel(),
            StringTable5.Lookup(-845108811)));

        lInputs.Add(new QualifiedName2(
            string.Empty,
            StringTable5.Lookup(-844749392),
            this.name,
            StringTable5.Lookup(-845108811)));
        return lInputs.ToArray();
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[] { };
    }
}
