/// <summary>
/// Eighteen numbered codes, with each value equal to the digit in its name, from Code0 = 0 to
/// Code17 = 17.
/// </summary>
internal enum CharCode
{
    Code0 = 0,
    Code1 = 1,
    Code2 = 2,
    Code3 = 3,
    Code4 = 4,
    Code5 = 5,
    Code6 = 6,
    Code7 = 7,
    Code8 = 8,
    Code9 = 9,
    Code10 = 10,
    Code11 = 11,
    Code12 = 12,
    Code13 = 13,
    Code14 = 14,
    Code15 = 15,
    Code16 = 16,
    Code17 = 17
}
