/// <summary>
/// Validity check paired with a Reset call.
/// </summary>
internal interface IResettable
{
    bool IsValid();

    void Reset();
}
