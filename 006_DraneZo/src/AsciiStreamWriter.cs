/*
 * Mirrors, as ASCII text, every byte the base writer emits. AppendByte looks up the index in the
 * base table dufv and adds that byte to a buffer before calling the base method. Finish copies the
 * buffer into lastResult, and Reset clears both.
 */
using System.Text;

internal sealed class AsciiStreamWriter : ugv
{
    private string lastResult;
    private StringBuilder buffer;

    public AsciiStreamWriter(ojf a, ugv b) : base(a, b)
    {
        dugp(true);
        duft = new byte[0][];
        dufs = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringTable.aeqn(-566587450)),
            Encoding.ASCII.GetBytes(StringTable.aeqn(-566599941)),
            Encoding.ASCII.GetBytes(StringTable.aeqn(-566599959))
        };

        buffer = new StringBuilder();
    }

    public string GetLastResult()
    {
        return lastResult;
    }

    public void SetLastResult(
        string a)
    {
        lastResult = a;
    }

    public override void Reset()
    {
        lastResult = null;
        buffer = new StringBuilder();
        base.Reset();
    }

    /// <summary>
    /// Always reports success, echoing the index into c and returning no bytes in b.
    /// </summary>
    protected override bool __nd9373deef61c4517a2b18f7d(
        int a,
        out byte[] b,
        out int c)
    {
        c = a;
        b = new byte[0];
        return true;
    }

    protected override void AppendByte(
        int a)
    {
        // The ASCII encoding decodes any byte above 0x7F to '?', so a 0xE9 in dufv is kept as '?'.
        buffer.Append(Encoding.ASCII.GetString(new byte[]
        {
            dufv[a]
        }));

        base.AppendByte(a);
    }

    protected override void Finish()
    {
        lastResult = buffer.ToString();
        base.Finish();
    }
}
