/// <summary>
/// Passes each Write to the WriterTarget stored by SetTarget, so SetTarget must run first; Kind
/// always reports WriterTarget.naz.
/// </summary>
internal sealed class CellStreamWriter : BaseWriter
{
    private WriterTarget target;
    public CellStreamWriter()
    {
    }

    public void SetTarget(CipherParameters c)
    {
        this.target = (WriterTarget)(object)c;
    }

    public int Kind
    {
        get
        {
            return WriterTarget.naz;
        }
    }

    public void Write(CipherParameters c, byte[] e, int g)
    {
        this.target.nbb((DataWriter)(object)c, e, g);
    }
}
