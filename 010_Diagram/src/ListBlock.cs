/// <summary>
/// Forwards fixed constants and a table string to the LabeledIntToken constructor.
/// </summary>
internal sealed class ListBlock : LabeledIntToken {

    public ListBlock()
        : base(1, StringTable.GetString2(-231434401), 1073741954) {

    }

}
