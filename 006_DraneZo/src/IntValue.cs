/*
 * A non-real numeric formatter keyed "IndirectRef" that parses an int from a token and sets it as
 * the output blend priority.
 */
using System;

internal sealed class IntValue : NumberFormatterBase
{
    private int value;

    public override bool IsReal()
    {
        return false;
    }

    public override string GetKey()
    {
        return "IndirectRef";
    }

    public int GetValue() { return value; }
    public void SetValue(int value) { this.value = value; }

    public override int Parse( String token )
    {
        // Trims like the float variant: "ab42)" yields "42", and int.Parse throws on text that is
        // not an integer.
        String number = token.Substring( 2, token.Length - 1 - 2 );
        value = int.Parse( number );
        return 0;
    }

    public override void Accept( IGraphicsContext3 output )
    {
        // There is no range check, so any int value is passed on.
        output.GetBlend().SetPriority( this.value );
    }

    public override String ToString()
    {
        return string.Concat( NumberFormatterBase.DefaultLabel,
                StringDecoder2.GetString( 1581197844 ).Replace( StringDecoder2.GetString( 1580711850 ), this.value.ToString() ) );
    }
}
