/*
 * Accumulates decoded bytes as ASCII text. AppendByte maps each index through dmei and appends
 * that byte's character, Finish publishes the builder's contents as the text, and the reset
 * override clears both before calling the base. The constructor stores "-->" and "--" as the byte
 * sequences in dmeg and dmef.
 */
using System.Text;

internal sealed class AsciiTextSink : DecoderBase
{
    private string text;
    private System.Text.StringBuilder builder;

    public AsciiTextSink(DecoderBase states, byte[] source)
        : base(states, source)
    {
        this.dmeg = new byte[][] { System.Text.Encoding.ASCII.GetBytes("-->") };
        this.dmef = new byte[][] { System.Text.Encoding.ASCII.GetBytes("--") };
        this.builder = new StringBuilder();
    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string value)
    {
        this.text = value;
    }

    public override void __n9d2197e2c4a7425accd1acb8()
    {
        this.text = null;
        this.builder = new StringBuilder();

        base.__n9d2197e2c4a7425accd1acb8();
    }

    protected override void AppendByte(int character)
    {
        this.builder.Append(System.Text.Encoding.ASCII.GetString(new byte[] { this.dmei[character] }));
        base.AppendByte(character);
    }

    protected override void Finish()
    {
        this.text = this.builder.ToString();
        base.Finish();
    }
}
