/*
 * Holds up to two integers parsed from a specifier string and writes them back out after a fixed
 * key. The parse method skips the first two characters, reads one or two integers from the rest
 * and enables the spec; Accept then forwards the second number to the graphics context, or 252
 * when either number is unset or the first is 0.
 */
using System.Text;

internal sealed class LineColumnSpec : NumberFormatterBase
{
    /// <summary>
    /// -1 marks a number that was never set, for both fields.
    /// </summary>
    private int firstNumber = -1;
    private int secondNumber = -1;

    public LineColumnSpec()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196453);
    }

    public int GetFirstNumber()
    {
        return firstNumber;
    }

    public void SetFirstNumber(int value)
    {
        firstNumber = value;
    }

    public int GetSecondNumber()
    {
        return secondNumber;
    }

    public void SetSecondNumber(int value)
    {
        secondNumber = value;
    }

    /// <summary>
    /// Text of two characters or fewer leaves both numbers and IsEnabled unchanged. int.Parse
    /// throws on a token that is not an integer. The result is 0 in every case.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        if (value.Length > 2)
        {
            var tokenizer = new Tokenizer(value.Substring(2), StringDecoder2.GetString(1580704150));
            firstNumber = int.Parse(tokenizer.NextToken());
            if (tokenizer.HasNext())
            {
                secondNumber = int.Parse(tokenizer.NextToken());
            }
            IsEnabled = true;
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        if (firstNumber == 0 || firstNumber == -1)
        {
            context.__na319ac8a7cbbde6d27a2be11().__nc56cec09c520c90f02693b50(252);
            return;
        }
        if (secondNumber == -1)
        {
            context.__na319ac8a7cbbde6d27a2be11().__nc56cec09c520c90f02693b50(252);
            return;
        }
        context.__na319ac8a7cbbde6d27a2be11().__nc56cec09c520c90f02693b50(secondNumber);
    }

    /// <summary>
    /// Example: enabled with first 3 and second 7 gives the key followed by "3,7;"; when not
    /// enabled only the key and ";" are written.
    /// </summary>
    public override string ToString()
    {
        var builder = new StringBuilder(StringDecoder2.GetString(1581196453));
        if (IsEnabled)
        {
            if (firstNumber != -1)
            {
                builder.Append(firstNumber);
            }
            if (secondNumber != -1)
            {
                builder.Append(',');
                builder.Append(secondNumber);
            }
        }
        builder.Append(';');
        return builder.ToString();
    }
}
