/// <summary>
/// Diagram collection whose storage key is a fixed string taken from the string table.
/// </summary>
internal sealed class RecordTypeNameRecord : DiagramCollection {
    internal RecordTypeNameRecord(ParentContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string ResolveStorageKey() {
        return StringTable.GetString2(-231446484);
    }
}
