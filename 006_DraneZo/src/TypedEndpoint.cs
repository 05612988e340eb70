/// <summary>
/// Passes resId and structParent to vim, and keeps mcid cast to snj for GetTarget.
/// </summary>
internal class TypedEndpoint : vim
{
    private snj _target;

    public TypedEndpoint(int resId, int structParent, int mcid) : base(resId, structParent)
    {
        _target = (snj)mcid;
    }

    public snj GetTarget()
    {
        return _target;
    }
}
