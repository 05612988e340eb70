/*
 * Turns a fragment of TeX source into page content. At layout time the text is wrapped into a
 * complete document: fixed resource strings are inserted, a size setting is formatted from two
 * numbers, and an optional indent-removal string is added. The result is encoded as ASCII and
 * streamed into TeXLoader, together with load options bound to the target page and the caller's
 * float list. Transform matrices place the fragment by translating x and y minus the page height.
 */
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo;

public class TeXFragment : FormattedFragment
{
    private TeXLoadOptions loadOptions;
    private TextState fragmentTextState;
    private bool removeIndents;

    public TeXFragment(string text, bool removeIndents)
        : base(text)
    {
        this.removeIndents = removeIndents;
    }

    public TeXLoadOptions TeXLoadOptionsOfInstance
    {
        get { return loadOptions; }
        set { loadOptions = value; }
    }

    [Obsolete("Please us TeXLoadOptionsOfInstance instead.")]
    public TeXLoadOptions LatexLoadOptionsOfInstance
    {
        get
        {
            return loadOptions;
        }
        set
        {
            loadOptions = value;
        }
    }

    /// <summary>
    /// The y position and both matrices are ignored; only x, region width, page and floats reach
    /// the load.
    /// </summary>
    internal override void LoadIntoPage(Page page, double currentX, double currentY, double regionWidth, IList<ILayoutElement> floats, Matrix graphicState, Matrix textState)
    {
        LoadIntoPage(page, currentX, regionWidth, floats);
    }

    private void LoadIntoPage(Page page, double currentX, double regionWidth, IList<ILayoutElement> floats)
    {
        // When options were assigned they are reused and mutated here: every load overwrites their
        // page and page size.
        TeXLoadOptions texLoadOptions = loadOptions ?? new TeXLoadOptions();
        texLoadOptions.hhch = page;
        // currentX and regionWidth become the two size components, in that order, and the same
        // pair is formatted into the document text.
        texLoadOptions.SetPageSize(new SizeF((float)currentX, (float)regionWidth));
        // Encoding.ASCII replaces any non-ASCII character in the built text with '?' before TeX
        // sees it.
        TeXLoader.ceey(new MemoryStream(Encoding.ASCII.GetBytes(BuildDocumentText(currentX, regionWidth))), page.hijs, texLoadOptions, floats);
    }

    internal override Matrix CreateTransformMatrix(double x, double y, PageInfo pageInfo)
    {
        // Pure translation; for example x=10, y=700 and page height 842 give an offset of (10,
        // -142).
        return new Matrix(1, 0, 0, 1, x, y - pageInfo.Height);
    }

    internal override ConcatenateMatrix CreateConcatenateMatrix(double x, double y, PageInfo pageInfo)
    {
        return new ConcatenateMatrix(1f, 0.0f, 0.0f, 1f, x, y - pageInfo.Height);
    }

    internal override void WriteXml(XmlTextWriter writer)
    {
        // Opens an element with a fixed resource name, then lets the base class write its content
        // inside it.
        writer.WriteStartElement(ResourceStrings.ezih(936953540));
        base.WriteXml(writer);
    }

    public override object Clone()
    {
        // Only the text and the indent flag go through the constructor; CopyFields handles the
        // rest.
        TeXFragment tf = new TeXFragment(text, removeIndents);
        CopyFields(tf);
        return tf;
    }

    /// <summary>
    /// Inserts a line break before the last occurrence of a fixed marker; for example "abcXYZ" with
    /// marker "XYZ" becomes "abc", a newline, then "XYZ". Text without the marker is returned
    /// unchanged.
    /// </summary>
    private static string AddNewLineBeforeEnd(string text)
    {
        int textEnd = text.LastIndexOf(ResourceStrings.ezih(936661080), StringComparison.InvariantCulture);
        if (textEnd < 0)
        {
            return text;
        }

        return text.Substring(0, textEnd) + Environment.NewLine + text.Substring(textEnd);
    }

    private string BuildDocumentText(double width, double height)
    {
        string source = AddNewLineBeforeEnd(text);

        // A negative index means the source has no leading part of its own, so the fallback branch
        // below builds a full wrapper around it.
        int documentClass = source.IndexOf(ResourceStrings.ezih(936661175), StringComparison.InvariantCulture);
        StringBuilder documentBuilder = new StringBuilder();
        StringBuilder resultBuilder = new StringBuilder();
        documentBuilder.Append(ResourceStrings.ezih(936668971));

        if (documentClass >= 0)
        {
            string documentClassType = source.Substring(0, documentClass);
            // The size setting and marker are appended only when the text before the found marker
            // lacks that marker, so an existing one is not duplicated.
            if (!documentClassType.Contains(ResourceStrings.ezih(936941029)))
            {
                documentBuilder.Append(string.Format(ResourceStrings.ezih(936941044), width, height) +
                                       ResourceStrings.ezih(936941029));
            }

            // The caller's leading text, the built preamble and the optional indent string are
            // handed to TeXTextInserter together with the full source and the split index.
            TeXTextInserter.bzwf(resultBuilder
                .Append(source, 0, documentClass)
                .Append(documentBuilder.ToString())
                .Append(removeIndents ? ResourceStrings.ezih(936940873) : string.Empty), source, documentClass);

            return resultBuilder.ToString();
        }

        documentBuilder.Append(string.Format(ResourceStrings.ezih(936941044), width, height) + ResourceStrings.ezih(936941029));

        resultBuilder
            .Append(ResourceStrings.ezih(936668774))
            .Append(documentBuilder.ToString())
            .Append(removeIndents ? ResourceStrings.ezih(936940873) : string.Empty)
            .Append(ResourceStrings.ezih(936661175))
            .Append(source)
            .Append(Environment.NewLine)
            .Append(ResourceStrings.ezih(936661080));

        return resultBuilder.ToString();
    }
}
