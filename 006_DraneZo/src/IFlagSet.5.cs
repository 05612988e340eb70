/// <summary>
/// Flag set that is tested with IsSet and IsEmpty and changed by string name through Set and Unset.
/// </summary>
interface IFlagSet
{
    bool IsSet();
    bool IsEmpty();
    void Set(string p0);
    void Unset(string p0);
}
