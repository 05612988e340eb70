/*
 * An operand that holds a list of floats. It reads them from a command string, writes them into a
 * render context, and turns them back into text made of the operator name, comma-separated values
 * and a semicolon.
 */
using System;
using System.Text;

internal sealed class FloatArrayOperand : ValueBase3
{
    private float[] values;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844203810);
    }

    /// <summary>
    /// Gets float values.
    /// </summary>
    /// <returns>Returns float values.</returns>
    public float[] GetValues()
    {
        return this.values;
    }

    /// <summary>
    /// Sets float values.
    /// </summary>
    /// <param name="value">Float values.</param>
    public void SetValues(float[] value)
    {
        this.values = value;
    }

    /// <summary>
    /// Parses float values.
    /// </summary>
    /// <param name="command">Command.</param>
    /// <returns>Int.</returns>
    public override int Parse(string command)
    {
        // A command of two characters or fewer leaves the values unchanged. A longer one skips its
        // first two characters and splits the rest with the tokenizer.
        if (command.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(command.Substring(2), StringTable5.Lookup(-844202225));
            // The array is sized from the token count before any reading. Each token is parsed
            // with the shared format provider, so a token that is not a number makes float.Parse
            // throw.
            values = new float[tokenizer.gwtj()];
            int num = 0;
            while (tokenizer.gwth())
            {
                values[num++] = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            }
        }

        // The result is always 0.
        return 0;
    }

    /// <summary>
    /// Writes the values.
    /// </summary>
    /// <param name="context">Render context.</param>
    public override void Write(RenderContext2 context)
    {
        // This flag call runs even when there are no values. Only the value write is skipped when
        // the values are null.
        context.__nb905b5d755922750d24dffae().__n91d9ef7d81700d7aaac5b467(true);

        if (this.values != null)
        {
            context.__nb905b5d755922750d24dffae().__n6e05da12785de31567023271(this.values);
        }
    }

    /// <summary>
    /// Gets float values.
    /// </summary>
    /// <returns>String float values.</returns>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844203810)); float num;
        foreach (float num2 in GetValues() ?? new float[0])
        {
            num = num2;
            stringBuilder.Append(__n7504658cfab83d4f65d4ef0a(num, null));
            stringBuilder.Append(',');
        }

        // The trailing comma is removed and a semicolon is added, so values 1 and 2 give the name,
        // the two formatted numbers with one comma between them, and ";".
        if (stringBuilder[stringBuilder.Length - 1] == ',')
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
        stringBuilder.Append(';');

        return stringBuilder.ToString();
    }
}
