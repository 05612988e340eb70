/// <summary>
/// Single-method contract that parses one source object into one result object.
/// </summary>
internal interface IParser
{
    ktq Parse(ow source);
}
