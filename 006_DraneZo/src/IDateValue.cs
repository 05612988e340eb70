/// <summary>
/// Contract for a date-like value that reports its year and its tick count.
/// </summary>
internal interface IDateValue
{
    int GetYear();
    long GetTicks();
}
