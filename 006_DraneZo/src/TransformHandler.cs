/*
 * Describes a non-inherited style property of kind Transform whose only keyword maps to None,
 * which is also the initial value; any other value is split into tokens, and each token is
 * computed by the base reader into a list.
 */
using System.Linq;

/// <summary>
/// Handles a style property whose value is a list computed item by item.
/// </summary>
internal sealed class TransformHandler : CssValueReader
{
    private static Registry2<CssValue3> keywords;

    static TransformHandler()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377203);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Transform;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.None;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        // A value that splits into two tokens yields a two-item CssValueList; Select is deferred,
        // so each base ComputeValue call runs only when the sequence is enumerated.
        return new CssValueList(TokenSplitter.Split(value).Select(item => base.ComputeValue(item, engine)));
    }
}
