/// <summary>
/// Mutable boolean holder that can be set, read, negated into an IBoolState, and copied from
/// another.
/// </summary>
internal interface IBoolState
{
    void SetFlag(bool p0);

    bool GetFlag();

    IBoolState Negate();

    void CopyFrom(IBoolState p0);
}
