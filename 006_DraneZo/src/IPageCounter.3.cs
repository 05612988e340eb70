/// <summary>
/// Page count with a settable value and a settable limited flag.
/// </summary>
internal interface IPageCounter : IDurationHolder
{
    int GetCount();

    void SetCount(int count);

    bool IsLimited();

    void SetLimited(bool limited);
}
