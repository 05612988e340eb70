/// <summary>
/// Stepping contract shaped like IEnumerator: MoveNext, GetCurrent returning object, and Reset.
/// </summary>
internal interface IStepper
{
    bool MoveNext();
    object GetCurrent();
    void Reset();
}
