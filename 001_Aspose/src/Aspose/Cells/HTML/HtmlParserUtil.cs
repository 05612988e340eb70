/*
 * Helpers for an HTML parser: a fixed whitespace test, trimming of a StringBuilder range,
 * unwrapping of style text wrapped in "<!--", and mapping of tag names to HtmlTagType values. Trim
 * and TrimStyle both call IsSpace, and TrimStyle ends by handing its narrowed range to Trim. The
 * char arrays hold closing-tag text without the leading '<'.
 */
using System;
using System.Text;

namespace Aspose.Cells.HTML
{
    class HtmlParserUtil
    {
        /// <summary>
        /// Returns true only for tab, line feed, carriage return, space, next line (U+0085),
        /// no-break space (U+00A0) and ideographic space (U+3000); form feed and vertical tab are
        /// not in the set, so they count as content.
        /// </summary>
        public static bool IsSpace(char ch)
        {
            switch (ch)
            {
                case '\u0009':
                case '\u000A':
                case '\u000D':
                case '\u0020':
                case '\u0085':
                case '\u00A0':
                case '\u3000':
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Returns the text between the first and last non-space characters within the inclusive
        /// range start..end, for example "  ab  " with start 0 and end 5 gives "ab" (start moves to
        /// 2, end to 3, length 3 - 2 + 1 = 2).
        /// </summary>
        internal static string Trim(System.Text.StringBuilder sb, int start, int end)
        {
            // The forward scan is bounded by sb.Length, not by end, so start can pass end when the
            // range holds only spaces; the next check catches that.
            for (; start < sb.Length; start++)
            {
                if (!IsSpace(sb[start]))
                    break;
            }
            // Everything from start to end is whitespace, so the result is
            // empty.
            if (start == sb.Length || start > end)
                return "";
            // Once start points at a non-space, this backward scan stops at that character at the
            // latest, so end never ends up below start.
            for (; end >= start; end--)
            {
                if (!IsSpace(sb[end]))
                    break;

            }
            return sb.ToString(start, end - start + 1);
        }


        
        /// <summary>
        /// Closing tags for script, style, xml and svg, written without the leading '&lt;'.
        /// </summary>
        internal static char[] ScriptEnd = new char[] { '/', 's', 'c', 'r', 'i', 'p', 't', '>' };
        internal static char[] StyleEnd = new char[] { '/', 's', 't', 'y', 'l', 'e', '>' };
        internal static char[] XmlEnd = new char[] { '/', 'x', 'm', 'l', '>' };
        internal static char[] SvgEnd = new char[] { '/', 's', 'v', 'g', '>' };
       
        /// <summary>
        /// Trims the whole builder, and if the trimmed text starts with "&lt;!--" it also removes
        /// those four characters and the last three, the length of "--&gt;", then trims again; for
        /// "&lt;!-- p --&gt;" Start goes 0 to 4, End goes 9 to 6, and Trim returns "p".
        /// </summary>
        internal static string TrimStyle(System.Text.StringBuilder sb)
        {
            int Start = 0;
            int End = sb.Length - 1;
            for (; Start < sb.Length; Start++)
            {
                if (!IsSpace(sb[Start]))
                    break;
            }
            // An empty or all-space builder returns "" before any index is read.
            if (Start == sb.Length)
                return "";
            for (; End >= Start; End--)
            {
                if (!IsSpace(sb[End]))
                    break;

            }
            // Needs at least four characters between Start and End so that sb[Start + 3] is in
            // range.
            if (sb.Length > 6 && End - Start >= 3)
            {
                if (sb[Start] == '<' && sb[Start + 1] == '!' && sb[Start + 2] == '-' && sb[Start + 3] == '-')
                {
                    Start += 4;
                    // The last three characters are removed by position; their content is not
                    // checked here.
                    End -= 3;
                }
            }
            // Trim scans again from the new Start and End, removing spaces that sat just inside
            // the comment markers.
            return Trim(sb, Start, End);
        }

        /// <summary>
        /// Maps a tag name to its HtmlTagType and returns Unknown for any name not listed.
        /// </summary>
        internal static HtmlTagType ToNodeType(string str)
        {
            // A switch on string compares exactly and with case, so the caller must pass a
            // lowercase name; "DIV" or "Div" gives Unknown.
            switch (str)
            {
                case "a":return HtmlTagType.A;
                case "abbr":return HtmlTagType.Abbr;
                case "acronym":return HtmlTagType.Acronym;
                case "address":return HtmlTagType.Address;
                case "applet":return HtmlTagType.Applet;
                case "area":return HtmlTagType.Area;
                case "article":return HtmlTagType.Article;
                case "aside":return HtmlTagType.Aside;
                case "audio":return HtmlTagType.Audio;
                case "b":return HtmlTagType.B;
                // "base" and "object" map to BaseNode and ObjectNode rather than to members named
                // after the tag.
                case "base":return HtmlTagType.BaseNode;
                case "basefont":return HtmlTagType.Basefont;
                case "bdi":return HtmlTagType.Bdi;
                case "bdo":return HtmlTagType.Bdo;
                case "big":return HtmlTagType.Big;
                case "blockquote":return HtmlTagType.Blockquote;
                case "body":return HtmlTagType.Body;
                case "br":return HtmlTagType.Br;
                case "button":return HtmlTagType.Button;
                case "canvas":return HtmlTagType.Canvas;
                case "caption":return HtmlTagType.Caption;
                case "center":return HtmlTagType.Center;
                case "cite":return HtmlTagType.Cite;
                case "code":return HtmlTagType.Code;
                case "col":return HtmlTagType.Col;
                case "colgroup":return HtmlTagType.Colgroup;
                case "command":return HtmlTagType.Command;
                case "data":return HtmlTagType.Data;
                case "datalist":return HtmlTagType.Datalist;
                case "dd":return HtmlTagType.Dd;
                case "del":return HtmlTagType.Del;
                case "details":return HtmlTagType.Details;
                case "dir":return HtmlTagType.Dir;
                case "div":return HtmlTagType.Div;
                case "dfn":return HtmlTagType.Dfn;
                case "dialog":return HtmlTagType.Dialog;
                case "dl":return HtmlTagType.Dl;
                case "dt":return HtmlTagType.Dt;
                case "em":return HtmlTagType.Em;
                case "embed":return HtmlTagType.Embed;
                case "fieldset":return HtmlTagType.Fieldset;
                case "figcaption":return HtmlTagType.Figcaption;
                case "figure":return HtmlTagType.Figure;
                case "font":return HtmlTagType.Font;
                case "footer":return HtmlTagType.Footer;
                case "form":return HtmlTagType.Form;
                case "frame":return HtmlTagType.Frame;
                case "frameset":return HtmlTagType.Frameset;
                case "h1":return HtmlTagType.H1;
                case "h2":return HtmlTagType.H2;
                case "h3":return HtmlTagType.H3;
                case "h4":return HtmlTagType.H4;
                case "h5":return HtmlTagType.H5;
                case "h6":return HtmlTagType.H6;
                case "head":return HtmlTagType.Head;
                case "header":return HtmlTagType.Header;
                case "hr":return HtmlTagType.Hr;
                case "html":return HtmlTagType.Html;
                case "i":return HtmlTagType.I;
                case "iframe":return HtmlTagType.Iframe;
                case "img":return HtmlTagType.Img;
                case "input":return HtmlTagType.Input;
                case "ins":return HtmlTagType.Ins;
                case "isindex":return HtmlTagType.Isindex;
                case "kbd":return HtmlTagType.Kbd;
                case "keygen":return HtmlTagType.Keygen;
                case "label":return HtmlTagType.Label;
                case "legend":return HtmlTagType.Legend;
                case "li":return HtmlTagType.Li;
                case "link":return HtmlTagType.Link;
                case "main":return HtmlTagType.Main;
                case "map":return HtmlTagType.Map;
                case "mark":return HtmlTagType.Mark;
                case "menu":return HtmlTagType.Menu;
                case "menuitem":return HtmlTagType.Menuitem;
                case "meta":return HtmlTagType.Meta;
                case "meter":return HtmlTagType.Meter;
                case "nav":return HtmlTagType.Nav;
                case "noframes":return HtmlTagType.Noframes;
                case "noscript":return HtmlTagType.Noscript;
                case "object":return HtmlTagType.ObjectNode;
                case "ol":return HtmlTagType.Ol;
                case "optgroup":return HtmlTagType.Optgroup;
                case "option":return HtmlTagType.Option;
                case "output":return HtmlTagType.Output;
                case "p":return HtmlTagType.P;
                case "param":return HtmlTagType.Param;
                case "pre":return HtmlTagType.Pre;
                case "progress":return HtmlTagType.Progress;
                case "q":return HtmlTagType.Q;
                case "rp":return HtmlTagType.Rp;
                case "rt":return HtmlTagType.Rt;
                case "ruby":return HtmlTagType.Ruby;
                case "s":return HtmlTagType.S;
                case "samp":return HtmlTagType.Samp;
                case "script":return HtmlTagType.Script;
                case "section":return HtmlTagType.Section;
                case "select":return HtmlTagType.Select;
                case "small":return HtmlTagType.Small;
                case "source":return HtmlTagType.Source;
                case "span":return HtmlTagType.Span;
                case "strike":return HtmlTagType.Strike;
                case "strong":return HtmlTagType.Strong;
                case "style":return HtmlTagType.Style;
                case "sub":return HtmlTagType.Sub;
                case "summary":return HtmlTagType.Summary;
                case "sup":return HtmlTagType.Sup;
                case "svg":return HtmlTagType.Svg;
                case "table":return HtmlTagType.Table;
                case "tbody":return HtmlTagType.Tbody;
                case "td":return HtmlTagType.Td;
                case "template":return HtmlTagType.Template;
                case "textarea":return HtmlTagType.Textarea;
                case "tfoot":return HtmlTagType.Tfoot;
                case "th":return HtmlTagType.Th;
                case "thead":return HtmlTagType.Thead;
                case "time":return HtmlTagType.Time;
                case "title":return HtmlTagType.Title;
                case "tr":return HtmlTagType.Tr;
                case "track":return HtmlTagType.Track;
                case "tt":return HtmlTagType.Tt;
                case "u":return HtmlTagType.U;
                case "ul":return HtmlTagType.UL;
                case "var":return HtmlTagType.Var;
                case "video":return HtmlTagType.Video;
                case "wbr":return HtmlTagType.Wbr;
                case "xmp":return HtmlTagType.Xmp;
                case "xml":return HtmlTagType.Xml;
                // The key is the literal text "!octype", so only that exact string maps to Octype.
                case "!octype": return HtmlTagType.Octype;

            }
            return HtmlTagType.Unknown;

        }
    }
}
