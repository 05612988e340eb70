/*
 * Draws a run of text, wrapped either as a link to a destination key or inside a label shape. It
 * also detects links while runs are laid out in order. Layout passes a pending destination and its
 * style by reference from run to run, so that adjacent runs with the same font and link colour
 * merge into one destination.
 */
using System.Drawing;
using System.Text.RegularExpressions;

internal sealed class HyperlinkRun : SceneNode
{
    private string content;
    private ObjectMap textState;
    private ElementKey destination;
    private MultiLineLabel label;

    internal HyperlinkRun(string txt, ObjectMap textState, ElementKey pos) : base(textState)
    {
        content = txt;
        this.textState = textState;
        destination = pos;
    }

    internal HyperlinkRun(string txt, ObjectMap textState, ElementKey pos, MultiLineLabel bmark) : base(textState)
    {
        content = txt;
        this.textState = textState;
        destination = pos;
        label = bmark;
    }

    internal override void Render(IGraphicsOps recorder)
    {
        // The opening call made before drawing must be paired with its matching closing call
        // afterward, and both are chosen by the same destination-then-label test.
        if (destination != null)
            recorder.SetFont(destination);
        else if (label != null)
            recorder.DrawShape(label);
        recorder.DrawString(content, textState);
        if (destination != null)
            recorder.Commit();
        else if (label != null)
            recorder.EndShape();
    }

    internal ObjectMap GetFormatting() => textState;

    internal string GetTarget() => content;

    internal void SetTarget(string value) => content = value;

    private static bool TryMatchLink(string value, ref string matched)
    {
        Match match = Regex.Match(value, StringDecoder2.GetString(1580669534));
        if (match.Success)
        {
            matched = match.Value;
            return true;
        }
        return false;
    }

    private static bool IsFullMatch(string value)
    {
        Match match = Regex.Match(value, StringDecoder2.GetString(1580669642), RegexOptions.IgnoreCase);
        if (match.Success)
        {
            // The match must span the whole string, so a match on only part of the value is
            // rejected.
            if (match.Value.Length == value.Length)
                return true;
        }
        return false;
    }

    internal override void Layout(ref ElementKey p, ref ObjectMap ts)
    {
        if (destination != null)
        {
            p = null;
            ts = null;
            return;
        }

        string text = null;
        // Merging needs a pending link, the same font, and a colour that is present, not black and
        // equal to this run's colour.
        bool sameStyle = p != null && ts != null && (ts[StyleKey.Font].Equals(textState[StyleKey.Font]) && ts.ContainsKey(StyleKey.Color) && (Color)ts[StyleKey.Color] != Color.Black && ts[StyleKey.Color].Equals(textState[StyleKey.Color]));
        if (sameStyle)
        {
            string txt = p.GetDestinationName() + content.TrimEnd('\r').Trim();

            // The pending destination's name is joined with this run's text. If the joined text
            // holds a link, or if it starts with the prefix and fully matches once its first 7
            // characters are dropped, the run binds to that destination and renames it.
            if (TryMatchLink(txt, ref text) || (txt.Length > 7 && txt.StartsWith(StringDecoder2.GetString(1580669680)) && IsFullMatch(txt.Substring(7))))
            {
                destination = p;
                p.SetDestinationName(txt);
                return;
            }
        }

        string tx = content.TrimEnd('\r').Trim();
        if (!sameStyle && TryMatchLink(tx, ref text))
        {
            p = destination = new ElementKey(RectangleF.Empty, text);
            ts = textState;
        }
        else if (IsFullMatch(tx))
        {
            p = destination = new ElementKey(RectangleF.Empty, StringDecoder2.GetString(1580669680) + tx);
            ts = textState;
        }
        else
        {
            // This run holds no link, so clearing the pending pair stops the next run from merging
            // into an earlier one.
            p = null;
            ts = null;
        }
    }

    public override void Dispose()
    {
        if (textState != null)
            textState.Clear();
        textState = null;
        destination = null;
        base.Dispose();
    }
}
