/// <summary>
/// Nine opcodes with implicit values 0 through 8, starting with Code0.
/// </summary>
internal enum Opcode
{
    Code0,
    Code1,
    Code2,
    Code3,
    Code4,
    Code5,
    Code6,
    Code7,
    Code8
}
