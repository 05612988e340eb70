/*
 * Turns a CSS object model into text as a visitor, appending everything through the inherited
 * Write. Each rule kind gets a pair of methods: the one ending in A writes the rule's opening with
 * its key value (encoding, name, href, key text, media text, selector), and the one ending in B
 * writes its closing string. The remaining methods write values, list items and declarations. They
 * rely on the index they are called with to put separators only between entries, never before the
 * first. The instance keeps no state of its own, so output order is entirely the order of the
 * calls.
 */
using System;

internal sealed class MarkupWriter3 : BaseVisitor
{
    public override void ForwardCharsetA(ICssCharsetRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580382438), obj.Encoding2);
    }

    public override void ForwardShapeB(ICssCounterStyleRule obj, ProcessingScope scope)
    {
        // The name is written every time. The optional descriptors follow only when they are
        // non-empty, each with its own template, in this fixed order.
        Write(StringDecoder2.GetString(1580382348), obj.Name);
        if (!string.IsNullOrEmpty(obj.CounterType)) Write(StringDecoder2.GetString(1580382352), obj.CounterType);
        if (!string.IsNullOrEmpty(obj.GetSystem())) Write(StringDecoder2.GetString(1580382370), obj.GetSystem());
        if (!string.IsNullOrEmpty(obj.Prefix)) Write(StringDecoder2.GetString(1580383054), obj.Prefix);
        if (!string.IsNullOrEmpty(obj.Suffix)) Write(StringDecoder2.GetString(1580383066), obj.Suffix);
        if (!string.IsNullOrEmpty(obj.Fallback)) Write(StringDecoder2.GetString(1580383078), obj.Fallback);
        // Counter-style and page rules close with this string, while the other B methods share a
        // different closing string.
        Write(StringDecoder2.GetString(1580711058));
    }

    public override void ForwardLayerA(ItemRecord obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580382988));
    }

    public override void ForwardLayerB(ItemRecord obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580483123));
    }

    public override void ForwardBrushA(ICssImportRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580383000), obj.Href3);
    }

    public override void ForwardTextA(ICssKeyframeRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580383010), obj.KeyText);
    }

    public override void ForwardTextB(ICssKeyframeRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580483123));
    }

    public override void ForwardPenA(ICssKeyframesRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580383024), obj.Name);
    }

    public override void ForwardPenB(ICssKeyframesRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580483123));
    }

    public override void ForwardImageA(ICssMediaRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580383192), obj.Media.GetMediaText());
    }

    public override void ForwardImageB(ICssMediaRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580483123));
    }

    public override void ForwardPathA(ICssMarginRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580383207), obj.Name2);
    }

    public override void ForwardPathB(ICssMarginRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580483123));
    }

    public override void ForwardGroupA(ICssPageRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580383220), obj.selectorText);
    }

    public override void ForwardGroupB(ICssPageRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580711058));
    }

    public override void ForwardClipA(ICssStyleRule obj, ProcessingScope scope)
    {
        // The selector text is written raw, ahead of the decoded opening string.
        Write(obj.SelectorText);
        Write(StringDecoder2.GetString(1580383115));
    }

    public override void ForwardClipB(ICssStyleRule obj, ProcessingScope scope)
    {
        Write(StringDecoder2.GetString(1580483123));
    }

    public override void ForwardStrokeA(StrokeNode obj, ProcessingScope scope)
    {
        Write(obj.CSSText);
    }

    public override void ForwardFillA(CssColorValue obj, ProcessingScope scope)
    {
        // An owned scope or a missing unit forces output built from the RGB components. Otherwise
        // the unit text is written unchanged.
        if (scope.GetIsOwned() || obj.GetUnit() == null)
        {
            RgbColor4 color = obj.GetRGBColorValue();
            // Only an alpha of exactly 1 uses the three-component template. Any other alpha uses a
            // second template followed by the alpha and a closing string.
            if (color.Alpha.GetFloatValue(1) == 1f)
            {
                Write(StringDecoder2.GetString(1580383133), color.Red.GetFloatValue(1), color.Green.GetFloatValue(1), color.Blue.GetFloatValue(1));
                return;
            }

            Write(StringDecoder2.GetString(1580383140), color.Red.GetFloatValue(1), color.Green.GetFloatValue(1), color.Blue.GetFloatValue(1));
            // Rounding to six digits removes float-to-double noise. For example, 0.3f widens to
            // 0.300000011920929 and is written as 0.3, formatted with Resources2.Culture.
            double alpha = Math.Round((double)color.Alpha.GetFloatValue(1), 6, MidpointRounding.AwayFromZero);
            Write(alpha.ToString(Resources2.Culture));
            Write(StringDecoder2.GetString(1580704161));
            return;
        }

        Write(obj.GetUnit());
    }

    public override void ForwardEffectA(RawCssValue obj, ProcessingScope scope)
    {
        // The string value is placed between two decoded strings, unlike ForwardEffectB, which
        // wraps it in literal double quotes.
        Write(StringDecoder2.GetString(1580382793));
        Write(obj.GetStringValue());
        Write(StringDecoder2.GetString(1580382813));
    }

    public override void ForwardNamedItem(string obj, ProcessingScope scope)
    {
        Write(obj);
    }

    public override void ForwardRunA(CssValueList obj, int index, ProcessingScope scope)
    {
        // The first item gets no separator. Each later item gets one of two separators, chosen by
        // IsLive().
        if (index != 0)
        {
            Write(obj.IsLive() ? StringDecoder2.GetString(1580704150) : StringDecoder2.GetString(1580706615));
        }
    }

    public override void ForwardTextRunA(ICssStyleDeclaration obj, int index, ProcessingScope scope)
    {
        if (index != 0)
        {
            Write(StringDecoder2.GetString(1580706615));
        }

        // The indexer result fills the template; ForwardTextRunC passes the same value to
        // GetPropertyPriority.
        Write(StringDecoder2.GetString(1580446483), obj[index]);
    }

    public override void ForwardTextRunB(ICssStyleDeclaration obj, int index, int itemIndex, ProcessingScope scope)
    {
        // The separator check uses index, but the written entry comes from itemIndex, so the two
        // can refer to different positions.
        if (index != 0)
        {
            Write(StringDecoder2.GetString(1580706615));
        }

        Write(StringDecoder2.GetString(1580446483), obj[itemIndex]);
    }

    public override void ForwardTextRunC(ICssStyleDeclaration obj, int index, ProcessingScope scope)
    {
        // A non-empty priority adds its marker just before the terminator that every declaration
        // receives.
        if (!string.IsNullOrEmpty(obj.GetPropertyPriority(obj[index])))
        {
            Write(StringDecoder2.GetString(1580382804));
        }

        Write(StringDecoder2.GetString(1580697006));
    }

    public override void ForwardTextRunNamed(ICssStyleDeclaration obj, int index, ProcessingScope scope, string name)
    {
        if (index != 0)
        {
            Write(StringDecoder2.GetString(1580706615));
        }

        Write(StringDecoder2.GetString(1580446483), name);
    }

    public override void ForwardTextRunFlagged(ICssStyleDeclaration obj, int index, ProcessingScope scope, string name, bool important)
    {
        // Ends a declaration the same way as ForwardTextRunC, but the priority arrives as a flag
        // instead of being looked up.
        if (important)
        {
            Write(StringDecoder2.GetString(1580382804));
        }

        Write(StringDecoder2.GetString(1580697006));
    }

    public override void ForwardEffectB(ColorParser obj, ProcessingScope scope)
    {
        Write('"');
        Write(obj.GetStringValue());
        Write('"');
    }
}
