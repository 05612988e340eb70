//.net

internal sealed class DefaultNamedEntry : LabeledIntToken
{
    /// <summary>
    /// Starts the token at 0, with a name from the string table and a fixed flag value.
    /// </summary>
    public DefaultNamedEntry() : base(0, StringTable.GetString2(-231434228), unchecked((int)0x400000C6)) { }
}
