/// <summary>
/// Lists nine script value types as byte values 0 to 8.
/// </summary>
internal enum ScriptType : byte
{
    Arguments = 0,
    Boolean = 1,
    Date = 2,
    Error = 3,
    Function = 4,
    Number = 5,
    Object = 6,
    RegExp = 7,
    String = 8,
}
