/// <summary>
/// Element handler contract: Handle takes an index and an xrj element and returns an int, and three
/// zul slots each pair with a Has flag to test first.
/// </summary>
internal interface IElementHandler : aafm, iuh
{
    int Handle(int index, xrj element);
    void SetHandler(gjt handler);
    zul GetFirst();
    bool GetHasFirst();
    zul GetSecond();
    bool GetHasSecond();
    zul GetThird();
    bool GetHasThird();
    fjc GetLeft();
    fjc GetRight();
    fjc GetCenter();
}
