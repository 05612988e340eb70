/// <summary>
/// Creates bwm values from an nk, optionally with an xyq, or from kkm, string, nk and xyq together.
/// </summary>
internal interface IRecordFactory2
{
    bwm Create(nk arg0);

    bwm Create(nk arg0, xyq arg1);

    bwm Create(kkm arg0, string arg1, nk arg2, xyq arg3);
}
