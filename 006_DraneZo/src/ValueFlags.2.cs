/// <summary>
/// Byte-sized enum of nine value categories, numbered from 0 (Arguments) to 8 (String).
/// </summary>
internal enum ValueFlags : byte
{
    Arguments = 0,

    Boolean = 1,

    Date = 2,

    Error = 3,

    Function = 4,

    Number = 5,

    Object = 6,

    RegExp = 7,

    String = 8
}
