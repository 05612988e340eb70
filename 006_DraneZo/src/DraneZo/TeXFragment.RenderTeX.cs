/*
 * Renders a TeX text fragment onto a page. The text is wrapped with options that carry the target
 * width and height, encoded as ASCII, and passed to TeXConverter together with the page's engine
 * document and paragraph bounds. Load options come from the instance property, or a fresh default
 * set if none is assigned, and get the target page and size before conversion. The matrix and XML
 * overrides place the fragment relative to the page and tag it for serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo;

public partial class TeXFragment : FormattedFragment
{
    private TeXLoadOptions _loadOptions;
    private TextState _state;
    /// <summary>
    /// Set from removeIndents; InsertOptions uses it to decide whether one extra piece follows the
    /// options.
    /// </summary>
    private bool _free;

    public TeXFragment(string text, bool removeIndents)
        : base(text) => _free = removeIndents;

    public TeXLoadOptions TeXLoadOptionsOfInstance { get => _loadOptions; set => _loadOptions = value; }

    [Obsolete("Please us TeXLoadOptionsOfInstance instead.")]
    public TeXLoadOptions LatexLoadOptionsOfInstance { get => _loadOptions; set => _loadOptions = value; }

    /// <summary>
    /// Only the page, width, height and paragraph bounds reach the conversion; the shift and both
    /// matrices are not used.
    /// </summary>
    internal override void RenderTeX(
        Page page,
        double width,
        double lineWidthShift,
        double height,
        IList<ParagraphBoundary> parBounder,
        Matrix ctm,
        Matrix finalCtm)
        => RenderTeX(page, width, height, parBounder);

    private void RenderTeX(Page page, double width, double height, IList<ParagraphBoundary> parBounder)
    {
        // Assigned options are changed in place, so TargetPage and the page size stay on the
        // shared TeXLoadOptions after rendering.
        var options = _loadOptions ?? new TeXLoadOptions();
        options.TargetPage = page;
        options.SetPageSize(new System.Drawing.SizeF((float)width, (float)height));

        // ASCII encoding turns any character outside that range into '?' before the converter
        // reads it.
        TeXConverter.Convert(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(InsertOptions(width, height))),
            page.EngineDocument, options, parBounder);
    }

    /// <summary>
    /// This is a pure translation: left 10, top 700 and page height 842 give an offset of (10,
    /// -142).
    /// </summary>
    internal override Matrix GetPageMatrix(double left, double top, PageInfo info) =>
        new Matrix(1, 0, 0, 1, left, top - info.Height);

    internal override ConcatenateMatrix GetPageOperator(double left, double top, PageInfo info) =>
        new ConcatenateMatrix(1, 0, 0, 1, left, top - info.Height);

    internal override void WriteXml(XmlTextWriter writer)
    {
        writer.WriteStartElement("TeXFragment");
        base.WriteXml(writer);
    }

    public override object Clone()
    {
        var fragment = new TeXFragment(text);
        CopyFields(fragment);

        return fragment;
    }

    private static string PrepareLoadedText(string loadedText)
    {
        const string str = "";
        var startOfEnd = loadedText.LastIndexOf(str, System.StringComparison.InvariantCulture);
        if (startOfEnd < 0)
        {
            return loadedText;
        }

        return loadedText.Substring(0, startOfEnd) + Environment.NewLine + loadedText.Substring(startOfEnd);
    }

    private string InsertOptions(double width, double height)
    {
        var str = PrepareLoadedText(text);
        var startOfBeginDoc = str.IndexOf("", System.StringComparison.InvariantCulture);
        var options = new StringBuilder();
        var builder = new StringBuilder();

        options.Append("");

        // When the marker is found, the options go just before it, and the size options are added
        // only if the text before it lacks a given piece. Without the marker, the text is wrapped
        // in fixed prefix and suffix pieces and the size options are always added.
        if (startOfBeginDoc >= 0)
        {
            if (!str.Substring(0, startOfBeginDoc).Contains(""))
            {
                options.Append(
                    string.Format("",
                        width,
                        height) + "");
            }

            builder.Append(str, 0, startOfBeginDoc).Append(options.ToString()).Append(_free ? "" : string.Empty);
            builder.Append(str, startOfBeginDoc, str.Length - startOfBeginDoc);

            return builder.ToString();
        }

        options.Append(
            string.Format("", width,
                height) + "");

        builder.Append("").Append(options.ToString())
            .Append(_free ? "" : string.Empty).Append("").Append(str)
            .Append(Environment.NewLine).Append("");

        return builder.ToString();
    }
}
