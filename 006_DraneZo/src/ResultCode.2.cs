/// <summary>
/// Fifteen result codes, Code0 through Code14, numbered 0 to 14.
/// </summary>
internal enum ResultCode
{
    Code0,
    Code1,
    Code2,
    Code3,
    Code4,
    Code5,
    Code6,
    Code7,
    Code8,
    Code9,
    Code10,
    Code11,
    Code12,
    Code13,
    Code14
}
