/// <summary>
/// 属性单位转换器
/// </summary>
internal sealed class UnitValueResolver : ResolverBase, ICodec
{
    /// <summary>
    /// 属性类型
    /// </summary>
    private ushort unitType = 9;

    /// <summary>
    /// 容器框
    /// </summary>
    private Frame2 containerBox;

    /// <summary>
    /// 样式表文本的默认大小
    /// </summary>
    private float? fontSize;

    /// <summary>
    /// 样式表的字体属性集
    /// </summary>
    private FontBase2 font;

    /// <summary>
    /// 样式表的行高
    /// </summary>
    private float? lineHeight;

    /// <summary>
    /// 默认构造函数;
    /// </summary>
    public UnitValueResolver()
    {
    }

    /// <summary>
    /// 参数构造函数;
    /// </summary>
    public UnitValueResolver(ushort attType, Frame2 containerBox, float defaultCharSize, FontBase2 fontProp, float lineHeight)
    {
        // Only this constructor sets the context values. After the default constructor, fontSize,
        // lineHeight, font and containerBox are unset, so the cases that need them return the
        // input unchanged.
        unitType = attType;
        this.containerBox = containerBox;
        fontSize = defaultCharSize;
        this.lineHeight = lineHeight;
        font = fontProp;
    }

    /// <summary>
    /// 获取属性类型;
    /// </summary>
    public ushort GetHandle() => unitType;

    /// <summary>
    /// 属性单位转换
    /// </summary>
    public CssValue2 __ncaf49d441d68a3cf15833184(CssValue2 attValue)
    {
        // Anything that is not a NumericValue4 passes through untouched.
        if (attValue is not NumericValue4 ralnono)
        {
            return attValue;
        }

        NumericValue4 cs = ralnono;
        float? num = null;
        ushort primitiveType = cs.PrimitiveType;
        // Cases that return inside the switch keep either the input's primitive type or unitType.
        // Cases that break reach the last line, which tags the computed number with unitType, or
        // returns the input when num is still null.
        switch (primitiveType)
        {
            case 1:
                num = cs.GetFloatValue(cs.PrimitiveType);
                return new NumericValue4((float)num.Value, cs.PrimitiveType);
            case 2:
                return attValue;
            case 3:
                // The value is scaled by fontSize: with fontSize 12 and a value of 2 the result is
                // 24, tagged with unitType.
                if (fontSize.HasValue)
                {
                    num = fontSize * cs.GetFloatValue(cs.PrimitiveType);
                }

                break;
            case 19:
                // This follows the fontSize case, using lineHeight instead; a missing lineHeight
                // leaves num null.
                if (lineHeight.HasValue)
                {
                    num = lineHeight * cs.GetFloatValue(cs.PrimitiveType);
                }

                break;
            case 4:
                // This needs both fontSize and font. It scales the value by the base font's
                // Kerning times fontSize over its Width, and the result keeps the input's
                // primitive type.
                if (fontSize.HasValue && font != null)
                {
                    var baseFont = font.BaseFont();
                    num = cs.GetFloatValue(cs.PrimitiveType) * baseFont.Kerning() * fontSize.Value / baseFont.Width();
                    return new NumericValue4((float)num.Value, cs.PrimitiveType);
                }

                break;
            case 20:
                if (font != null)
                {
                    // The input number is scaled by the width of '0'.
                    num = cs.GetFloatValue(cs.PrimitiveType) * font.GetCharWidth('0');
                    return new NumericValue4((float)num.Value, cs.PrimitiveType);
                }

                break;
            case 11:
                num = cs.GetFloatValue(cs.PrimitiveType);
                return new NumericValue4((float)num.Value, cs.PrimitiveType);
            case 12:
                // Multiplies by 180/π, so π becomes 180, and keeps the input type.
                num = (float)(cs.GetFloatValue(cs.PrimitiveType) * 180d / System.Math.PI);
                return new NumericValue4((float)num.Value, cs.PrimitiveType);
            case 13:
                // Multiplies by 0.9, so 100 gives 90.
                num = (float)(cs.GetFloatValue(cs.PrimitiveType) * 0.9f);
                return new NumericValue4((float)num.Value, cs.PrimitiveType);
            case 6:
                // Cases 6 to 10 each pass the value through a different UnitConverter4 factory and
                // read it back in Unit.fjbd, then get the unitType tag at the end.
                num = (float)UnitConverter4.egfk(cs.GetFloatValue(cs.PrimitiveType)).ckui(Unit.fjbd);
                break;
            case 7:
                num = (float)UnitConverter4.egfl(cs.GetFloatValue(cs.PrimitiveType)).ckui(Unit.fjbd);
                break;
            case 8:
                num = (float)UnitConverter4.egfn(cs.GetFloatValue(cs.PrimitiveType)).ckui(Unit.fjbd);
                break;
            case 9:
                num = (float)UnitConverter4.egfp(cs.GetFloatValue(cs.PrimitiveType)).ckui(Unit.fjbd);
                break;
            case 10:
                num = (float)UnitConverter4.egfo(cs.GetFloatValue(cs.PrimitiveType)).ckui(Unit.fjbd);
                break;
            case 31:
                if (containerBox != null)
                {
                    // The value is taken as a percentage: a value of 50 with gewz reading 200
                    // gives 100, tagged with unitType.
                    num = (float)(cs.GetFloatValue(cs.PrimitiveType) * containerBox.gewz().ckui(Unit.fjbd) / 100.0);
                    return new NumericValue4((float)num.Value, unitType);
                }

                break;
            case 32:
                if (containerBox != null)
                {
                    num = (float)(cs.GetFloatValue(cs.PrimitiveType) * containerBox.gewx().ckui(Unit.fjbd) / 100.0);
                    return new NumericValue4((float)num.Value, unitType);
                }

                break;
            case 33:
            case 34:
            {
                if (containerBox != null)
                {
                    // Type 33 takes the smaller of gewx and gewz, type 34 the larger, read by
                    // ckui() with no unit. The value is then taken as a percentage of that.
                    var num2 = ((cs.PrimitiveType == 33)
                        ? System.Math.Min(containerBox.gewx().ckui(), containerBox.gewz().ckui())
                        : System.Math.Max(containerBox.gewx().ckui(), containerBox.gewz().ckui()));
                    num = (float)(cs.GetFloatValue(cs.PrimitiveType) * num2 / 100.0);
                }

                break;
            }
            case 5:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            default:
                // All listed and unlisted types share this conversion through egfq into Unit.fjbd.
                num = (float)UnitConverter4.egfq(cs.GetFloatValue(cs.PrimitiveType)).ckui(Unit.fjbd);
                break;
        }

        return num.HasValue ? new NumericValue4((float)num.Value, unitType) : attValue;
    }
}
