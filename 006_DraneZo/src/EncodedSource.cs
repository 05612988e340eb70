/*
 * Base for a piece of source text that carries a label and an encoding; the constructor stores all
 * three once through private setters, so they stay fixed after construction. Subclasses supply the
 * kind string and report whether the source is supported.
 */
using System.Text;

internal abstract class EncodedSource
{
    private Encoding _encoding;

    private string _label;

    private string _source;

    internal abstract string GetKind();

    internal abstract bool IsSupported();

    internal EncodedSource(string exprContent, string exprParamName, Encoding encoding)
    {
        SetLabel(exprParamName);
        SetSource(exprContent);
        SetEncoding(encoding);
    }

    internal Encoding GetEncoding()
    {
        return _encoding;
    }

    private void SetEncoding(Encoding encoding)
    {
        _encoding = encoding;
    }

    internal string GetLabel()
    {
        return _label;
    }

    private void SetLabel(string label)
    {
        _label = label;
    }

    internal string GetSource()
    {
        return _source;
    }

    private void SetSource(string source)
    {
        _source = source;
    }
}
