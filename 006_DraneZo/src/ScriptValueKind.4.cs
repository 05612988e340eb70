/// <summary>
/// Script value categories stored in one byte, from Arguments at zero to String at eight.
/// </summary>
internal enum ScriptValueKind : byte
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
