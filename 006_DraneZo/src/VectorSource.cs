/*
 * An action whose Execute replaces the shared static BinaryRecord6.Template with a new
 * NamedTargetGroup and always returns true.
 */
using System;

[Serializable]
internal sealed class VectorSource : BinaryRecord6
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844712553);
    }

    public override bool Execute(EvalStack stack)
    {
        BinaryRecord6.Template = new NamedTargetGroup();
        return true;
    }
}
