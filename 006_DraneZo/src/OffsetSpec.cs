/*
 * Holds one x, y offset step that can be parsed from text, rendered and written back as text. Both
 * fields start at a large negative value that marks them as unset. Render acts only once both
 * values exceed that marker. ToString writes the label, both numbers with a comma between them,
 * and a closing semicolon.
 */
using System.Text;

/// <summary>
/// Формула для рассчета
/// </summary>
internal sealed class OffsetSpec : ValueBase3
{

    /// <summary>
    /// This marker means unset. Render compares against the same literal, so the value here and
    /// there must stay equal.
    /// </summary>
    private float offsetX = -1.0737418e+09f;
    private float offsetY = -1.0737418e+09f;

    /// <summary>
    /// Префикс для формулы
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844202090);
    }

    public float GetOffsetX()
    {
        return offsetX;
    }

    public void SetOffsetX(float value)
    {
        offsetX = value;
    }

    public float GetOffsetY()
    {
        return offsetY;
    }

    public void SetOffsetY(float value)
    {
        offsetY = value;
    }

    /// <summary>
    /// Разобрать формулу из строки
    /// </summary>
    /// <param name="text">Строка для разбора</param>
    public override int Parse(string text)
    {
        // Text of two characters or fewer leaves both offsets unchanged. Otherwise the first two
        // characters are dropped whatever Label returns. A missing or malformed number makes
        // float.Parse throw, and x may then already have been overwritten.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            offsetX = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            offsetY = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
        }
        return 0;
    }

    public override void Render(RenderContext2 context)
    {
        // Both coordinates must be above the marker, so a spec with only one value parsed draws
        // nothing.
        if (offsetX > -1.0737418e+09f)
        {
            if (offsetY > -1.0737418e+09f)
            {
                context.__nb905b5d755922750d24dffae().__nf47a48fffbee246af44fa5bc(offsetX, offsetY, false, true);
            }
        }
    }

    /// <summary>
    /// Привести к строковому формату
    /// </summary>
    /// <returns>Формула</returns>
    public override string ToString()
    {
        // Unset values are written as the marker number itself, so ToString of a fresh spec does
        // not round-trip to an empty spec.
        StringBuilder sb = new StringBuilder(Label());
        sb.Append(__n7504658cfab83d4f65d4ef0a(offsetX, null));
        sb.Append(',');
        sb.Append(__n7504658cfab83d4f65d4ef0a(offsetY, null));
        sb.Append(';');
        return sb.ToString();
    }
}
