/*
 * Wraps an output writer and overwrites the start of selected text runs with a fixed marker string
 * as the document is written. The constructor counts text nodes at least as long as the marker and
 * allows one insertion per hundred of them, rounded up, with a minimum of one. As text is encoded,
 * the filter counts eligible runs, rewrites the run at the chosen index, then picks the next index
 * at random a short distance ahead. Style and script content is passed through unchanged.
 */
using System;
using System.IO;
using System.Text;

internal sealed class ProtectedTextFilter : ForwardingWriter
{
    internal string Marker;
    private int textCount;
    private int nextIndex;
    private int insertedCount;
    private int maxInserts;
    protected bool SkipMarkup;
    protected bool SkipStyled;
    private Pair2<int, string> marker;
    private bool done = true;

    public ProtectedTextFilter(FilterContext context, DomDocument document, bool enabled) : base(context)
    {
        done = !enabled;
        nextIndex = 0;
        int candidates = 0;
        marker = new Pair2<int, string>(42, StringDecoder2.GetString(1580323080));
        using (TypeRegistry7<Func<DomDocument, Pair2<int, string>, IDisposable>>.Get<int>().Invoke(document, marker))
        {
        }
        using (INodeIterator2 iterator = ((IDomTreeFactory)document).CreateNodeIterator(document, 4L, (INodeFilter)null))
        {
            Node4 node = null;
            while ((node = iterator.NextNode()) != null)
            {
                TextNode5 text = node as TextNode5;
                if (text != null && text.Data.Length >= marker.GetSecond().Length)
                {
                    candidates++;
                }
            }
            // E.g. 250 eligible nodes give ceil(2.5) = 3 insertions; with no eligible nodes the
            // result is 0, which is raised to 1.
            maxInserts = (int)Math.Ceiling(candidates / 100d);
            if (maxInserts == 0)
            {
                maxInserts = 1;
            }
        }
    }

    public override void OnWritingElement(Element6 element, ScopeHandle scope)
    {
        // Both skip flags are cleared whenever a new element starts, which undoes the skipping
        // that WriteElement set for style or script content.
        SkipMarkup = false;
        SkipStyled = false;
        base.OnWritingElement(element, scope);
    }

    public override string EncodeTextContent(string text, ScopeHandle scope)
    {
        if (SkipMarkup || SkipStyled)
        {
            return text;
        }
        string replaced = null;
        // Runs shorter than the marker are neither counted nor changed, matching the constructor's
        // count.
        if (text.Length >= marker.GetSecond().Length)
        {
            if (insertedCount < maxInserts && textCount == nextIndex)
            {
                if (text.Length == marker.GetSecond().Length)
                {
                    replaced = marker.GetSecond();
                }
                else
                {
                    // Replaces as many leading characters as the marker has and keeps the total
                    // length; e.g. a 10-character run with a 4-character marker keeps its last 6
                    // characters.
                    replaced = marker.GetSecond() + text.Substring(marker.GetSecond().Length);
                }
                nextIndex = RandomHelper.NextIntRange(nextIndex + 1, nextIndex + 100);
                insertedCount++;
            }
            textCount++;
        }
        if (!string.IsNullOrEmpty(replaced))
        {
            return replaced;
        }
        return text;
    }

    public override void WriteElement(Element6 element, ScopeHandle scope)
    {
        base.WriteElement(element, scope);
        if (element is StyleElement || element is SvgStyleElement2)
        {
            SkipMarkup = true;
        }
        if (element is ScriptElement2)
        {
            SkipStyled = true;
        }
        ComponentKey key = Accessors.GetContextValue(element);
        // done starts true for a disabled filter and is set once the registry call finishes, so
        // this call runs at most once per filter.
        if (!done && key.Component1.Equals(Config2.ActionKeys.ActionKey119) && Config2.MarkerKeys.MarkerKey3.Matches(key.Component3.GetName()))
        {
            using (TypeRegistry7<Func<DomDocument, Element6, TextWriter, IDisposable>>.Get<short>().Invoke(scope.GetSession().GetContext().ActiveDocument, element, this))
            {
                done = true;
            }
        }
    }

    internal static string DecodeBase64(string value)
    {
        byte[] bytes = Convert.FromBase64String(value);
        return Encoding.UTF8.GetString(bytes);
    }
}
