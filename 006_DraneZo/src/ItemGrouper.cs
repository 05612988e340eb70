/*
 * A dependency resolver that is not inherited and starts from a fixed palette value. It splits one
 * source value into three lists keyed by the three dependency names. Each token from TokenSplitter
 * is routed by its numeric kind. Named tokens are routed by which of three registries, taken from
 * the style's Course, Font and FontFile properties, knows the lowercased label. The resulting
 * dictionary uses the same keys, in the same order, as GetDependencyKeys.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemGrouper
    : DependencyResolver
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377539);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Grouping;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override List<string> GetDependencyKeys()
    {
        return new List<string>
        {
            StringDecoder2.GetString(1580725767),
            StringDecoder2.GetString(1580377554),
            StringDecoder2.GetString(1580725886)
        };
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Courier;
    }

    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine style, IMeasurement source)
    {
        var pdfFormat = (NamedValueParser)style.GetProperty(ValueKind2.Course);
        var latexFormatFont = pdfFormat.GetRegistry();
        var latexFormatFC = ((NamedValueParser)style.GetProperty(ValueKind2.Font)).GetRegistry();
        var latexFormatText = ((PdfValueParser)style.GetProperty(ValueKind2.FontFile)).GetRegistry();

        var paraFormatText = new List<IMeasurement>();
        var paraFormatGraph = new List<IMeasurement>();
        var paraSwitchText = new List<IMeasurement>();
        var latexFormatFirst = false;
        // Tokens of kind 12 or 51 go into all three lists, named tokens (35) into at most one, and
        // kinds 24, 36, 41 and 47 only into the third; any other kind throws.
        foreach (var node in TokenSplitter.Split(source))
        {
            var t = node.GetInt16();
            switch (t)
            {
                case 12:
                case 51:
                    paraFormatText.Add(node);
                    paraFormatGraph.Add(node);
                    paraSwitchText.Add(node);
                    break;
                case 35:
                    var envName = node.GetLabel().ToLowerInvariant();
                    // One particular name is accepted by the first registry only once; a later
                    // occurrence skips that check and is tried against the second and then the
                    // third registry, so the second of two such tokens lands in the third list if
                    // only the FontFile registry knows it.
                    if (StringDecoder2.GetString(1580699529) != envName || !latexFormatFirst)
                    {
                        if (latexFormatFont.Find(envName) is not null)
                        {
                            paraFormatText.Add(node);
                            if (StringDecoder2.GetString(1580699529) == envName) latexFormatFirst = true;
                            break;
                        }
                    }
                    // Because the label was lowercased, matching is case-insensitive; a name
                    // unknown to every registry is dropped without error.
                    if (latexFormatFC.Find(envName) is not null)
                    {
                        paraFormatGraph.Add(node);
                    }
                    else if (latexFormatText.Find(envName) is not null)
                    {
                        paraSwitchText.Add(node);
                    }
                    break;
                case 24:
                case 36:
                case 41:
                case 47:
                    paraSwitchText.Add(node);
                    break;
                default:
                    throw PropertyHandlerBase.CreateShort(node.GetInt16());
            }
        }
        // The third list is never returned empty: a node built from that same name is added when
        // no token went there.
        if (paraSwitchText.Count == 0)
        {
            paraSwitchText.Add(TokenSplitter.CreateNode(null, StringDecoder2.GetString(1580699529)));
        }
        return new Dictionary<string, IList<IMeasurement>> { { StringDecoder2.GetString(1580725767), paraFormatText }, { StringDecoder2.GetString(1580377554), paraFormatGraph }, { StringDecoder2.GetString(1580725886), paraSwitchText } };
    }
}
