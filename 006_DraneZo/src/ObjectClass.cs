/// <summary>
/// Script object classes stored in a byte, from Arguments at 0 through String at 8.
/// </summary>
internal enum ObjectClass : byte
{
    Arguments,
    Boolean,
    Date,
    Error,
    Function,
    Number,
    Object,
    RegExp,
    String
}
