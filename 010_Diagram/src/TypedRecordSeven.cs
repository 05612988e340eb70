/*
 * TextNodeBase subtype that only supplies fixed constructor arguments: 7, a table string and
 * 16437.
 */
#pragma warning disable 0169, 1591

using Aspose.Diagram;

internal sealed class TypedRecordSeven : TextNodeBase
{
    public TypedRecordSeven() 
        : base(7, StringTable.GetString2(-231465407), 16437)
    {
    }
}
