/*
 * Binary record that can be parsed from a byte array at an offset or created fresh. Both forms use
 * the same name and code, and the record reports itself as variable-length and not repeatable.
 */
#pragma warning disable 0169, 1591

using Aspose.Diagram;

internal sealed class SectionDefinition : BinaryRecord2
{
    public SectionDefinition(byte[] data, int offset) 
        : base(data, offset, StringTable.GetString2(-231453924), 16545)
    {
    }

    public SectionDefinition()
        : base(9, StringTable.GetString2(-231453924), 16545)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsVariableLength()
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRepeatable()
    {
        return false;
    }
}
