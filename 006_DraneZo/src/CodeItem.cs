/// <summary>
/// Holds an integer index that can be read and set, and reports jxs.Flate as its handle through the
/// explicit ICursor2 implementation.
/// </summary>
internal sealed class CodeItem : ICursor2
{
    private int index;

    jxs ICursor2.GetHandle()
    {
        return jxs.Flate;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetIndex()
    {
        return index;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetIndex(int a)
    {
        index = a;
    }
}
