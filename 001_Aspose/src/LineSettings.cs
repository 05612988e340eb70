/// <summary>
/// Sets syh to 22 and a one-byte syg: 1 if operand is empty, else 0.
/// </summary>
sealed class LineSettings : RecordBase
{
    internal LineSettings(Operand2 operand)
    {
        syh = 22;
        syg = new byte[1];
        if (operand.IsEmpty())
        {
            syg[0] = 1;
        }
    }
}
