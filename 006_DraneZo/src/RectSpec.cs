/*
 * Holds a step of three or four numbers that can be parsed from text, rendered as a CurveTo call
 * and written back as text. Parse fills the first three values in order and the fourth only when
 * the tokenizer reports more input. Render passes the first three values to the context's drawing
 * target. ToString writes the label, the values with commas between them and a closing semicolon,
 * and includes the fourth value only when it is above -1.
 */
using System.Text;

/// <summary>
/// Формула для рассчета
/// </summary>
internal sealed class RectSpec : ValueBase3
{
    /// <summary>
    /// These defaults stay in place when Parse receives text of two characters or fewer.
    /// </summary>
    private float originX = -32768f;
    private float originY = -32768f;
    private float extentX = -361;
    /// <summary>
    /// With this default of 5, ToString writes a fourth value even if the text never supplied one.
    /// </summary>
    private float extentY = 5f;

    /// <summary>
    /// Префикс для формулы
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844201992);
    }

    public float GetOriginX()
    {
        return originX;
    }

    public void SetOriginX(float value)
    {
        originX = value;
    }

    public float GetOriginY()
    {
        return originY;
    }

    public void SetOriginY(float value)
    {
        originY = value;
    }

    public float GetExtentX()
    {
        return extentX;
    }

    public void SetExtentX(float value)
    {
        extentX = value;
    }

    public float GetExtentY()
    {
        return extentY;
    }

    public void SetExtentY(float value)
    {
        extentY = value;
    }

    /// <summary>
    /// Разобрать формулу из строки
    /// </summary>
    /// <param name="text">Строка для разбора</param>
    public override int Parse(string text)
    {
        // The first two characters are dropped whatever Label returns. A missing token or a
        // non-number among the first three makes float.Parse throw and leaves the earlier fields
        // overwritten.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            originX = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            originY = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            extentX = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            // The fourth value is optional. When gwth returns false, extentY keeps its earlier
            // value.
            if (tokenizer.gwth())
            {
                extentY = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
            }
        }
        return 0;
    }

    /// <summary>
    /// Выполнить формулу.
    /// </summary>
    public override void Render(RenderContext2 context)
    {
        // The final false is passed unchanged on every call, whatever values were parsed.
        context.__nb905b5d755922750d24dffae().CurveTo(originX, originY, extentX, false);
    }

    /// <summary>
    /// Привести к строке
    /// </summary>
    /// <returns>Строка для разбора</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(Label());
        sb.Append(__n7504658cfab83d4f65d4ef0a(originX, null));
        sb.Append(',');
        sb.Append(__n7504658cfab83d4f65d4ef0a(originY, null));
        sb.Append(',');
        sb.Append(__n7504658cfab83d4f65d4ef0a(extentX, null));
        // Example: an extentY of 5 writes four values, while -1 or less writes only three.
        if (extentY > -1f)
        {
            sb.Append(',');
            sb.Append(__n7504658cfab83d4f65d4ef0a(extentY, null));
        }
        sb.Append(';');
        return sb.ToString();
    }
}
