/// <summary>
/// Eighteen codes, Code0 through Code17, with implicit values 0 to 17.
/// </summary>
enum StatusCode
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
    Code14,
    Code15,
    Code16,
    Code17
}
