/// <summary>
/// Contract with an enabled check and a Reset operation.
/// </summary>
internal interface IResettable3
{
    bool IsEnabled();
    void Reset();
}
