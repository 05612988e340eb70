/*
 * Holds an integer counter setting that can be set directly or parsed from text, and renders its
 * formatted value either to a graphics state's text output or after a resource-based label.
 */
using System;
using System.Text;

internal sealed class CounterSetting : SettingBase
{
    private int counter;

    [System.Runtime.CompilerServices.SpecialName]
    public override string Title()
    {
        return ResourceStrings.GetString(644402984);
    }

    public int ReadValue()
    {
        return this.counter;
    }

    public void SetValue(int a)
    {
        this.counter = a;
    }

    public override int ParseValue(string a)
    {
        // Drops the first two characters and the last one before parsing, so "ab42;" yields 42;
        // input shorter than three characters makes Substring throw, and non-numeric text makes
        // Int32.Parse throw.
        int parsed = Int32.Parse(a.Substring(2, a.Length - 1 - 2));
        this.counter = parsed;
        return this.counter;
    }

    public override void WriteTo(IGraphicsState a)
    {
        IGraphicsState operation = a;
        TextOutput writer = operation.GetTextOutput();
        writer.Write(this.FormatValue());
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(BufferSizes.Small);
        // The placeholder in the resource template is replaced by the raw counter, then the
        // formatted value is appended.
        sb.Append(ResourceStrings.GetString(644402978).Replace(ResourceStrings.GetString(643867899), this.counter.ToString()));
        sb.Append(this.FormatValue());
        return sb.ToString();
    }
}
