/*
 * Holds one integer setting that Parse reads from text, Accept writes to a context only when it
 * lies within 0 to 32767, and ToString inserts into a decoded template after the base label.
 */
using System.Text;

internal sealed class IntegerSetting : NumberFormatterBase
{
    private int value;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581200695);
    }

    public int GetValue()
    {
        return this.value;
    }

    public void SetValue(int value)
    {
        this.value = value;
    }

    public override int Parse(string text)
    {
        // Drops two leading characters and one trailing one, so "ab123c" gives Substring(2, 3),
        // which is "123".
        this.value = int.Parse(text.Substring(2, text.Length - 1 - 2));
        return this.value;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Values outside this range write nothing.
        if (this.value >= 0 && this.value <= 32767)
        {
            context.WriteBytes(this.GetBytes(), this.value, false);
        }
    }

    public override string ToString()
    {
        string text = NumberFormatterBase.DefaultLabel;
        string text2 = StringDecoder2.GetString(1581200841).Replace(StringDecoder2.GetString(1580711850), this.value.ToString());
        return new StringBuilder(text + text2).ToString();
    }
}
