using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Parses names and paths that may end with a version suffix of the form "(N)".
/// </summary>
internal sealed class VersionedResourceName
{
    /// <summary>
    /// Kept unchanged so SourceName can return exactly what the caller passed in.
    /// </summary>
    readonly string m_OriginalValue;
    readonly string m_DocumentPath;
    readonly int m_EditionValue;
    /// <summary>
    /// Starts true so a value without a recognised suffix reports a version marker; only a
    /// successful match and parse can set it to false.
    /// </summary>
    readonly bool m_IsOldEdition = true;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="aOriginalValue">Source value</param>
    internal VersionedResourceName(string aOriginalValue)
    {
        UtilityHelpers.RequireNonEmpty(aOriginalValue, "aOriginalValue");

        m_OriginalValue = aOriginalValue;
        // Defaults to the whole value, so BaseName returns the input unchanged when no suffix is
        // found.
        m_DocumentPath = m_OriginalValue;

        m_EditionValue = 0;

        // The match is case-insensitive and anchored at the end, so only the last "(N)" followed
        // by dots and a tail free of path separators is considered.
        Match iMatch = Regex.Match(m_OriginalValue, fesRegex, RegexOptions.IgnoreCase);
        if (iMatch.Success)
        {
            // The group name "intedition" must exist in fesRegex for this lookup to find a
            // capture. If the parse fails, m_EditionValue ends up 0 and the path stays whole.
            if (int.TryParse(iMatch.Groups["intedition"].Captures[0].Value, out m_EditionValue))
            {
                // Cuts at the last "(N)" and drops one more character before it, normally the
                // separator. For "report (3).pdf" the base is "report".
                m_DocumentPath = m_OriginalValue.Substring(0, Math.Max(0, m_OriginalValue.LastIndexOf("(" + iMatch.Groups["intedition"].Value + ")") - 1));
                // Any occurrence of "edition" anywhere in the value counts, in any letter case.
                m_IsOldEdition = m_OriginalValue.ToLowerInvariant().Contains("edition");
            }
        }
    }

    /// <summary>
    /// Static field that the constructor reads when building the match.
    /// </summary>
    readonly static string fesRegex = @"\((?<intedition>[\d]+)\)[.]+[\w]{0,}[^\\/]*$";

    /// <summary>
    /// Get path (without edition suffix)
    /// </summary>
    /// <returns>The processed path</returns>
    internal string BaseName()
    {
        return m_DocumentPath;
    }

    /// <summary>
    /// Gets edition number (0 if not present)
    /// </summary>
    /// <returns>Edition number</returns>
    internal int VersionNumber()
    {
        return m_EditionValue;
    }

    /// <summary>
    /// Gets the Original value passed to the constructor
    /// </summary>
    /// <returns></returns>
    internal string SourceName()
    {
        return m_OriginalValue;
    }

    /// <summary>
    /// Returns true if no version suffix was found or the value names an edition.
    /// </summary>
    /// <returns></returns>
    internal bool HasVersionMarker()
    {
        return m_IsOldEdition;
    }
}

/// <summary>
/// Shared culture-independent formatting defaults.
/// </summary>
internal static class FormatDefaults
{
    /// <summary>
    /// Global constant for newline symbols.
    /// </summary>
    public static readonly string LineSeparator = Environment.NewLine;

    /// <summary>
    /// Global constant for DateTimeFormatInfo.
    /// </summary>
    public static readonly System.Globalization.DateTimeFormatInfo DateFormatInfo =
        System.Globalization.CultureInfo.CreateSpecificCulture("en-US").DateTimeFormat;

    /// <summary>
    /// Global constant for the text encoding.
    /// </summary>
    public static Encoding TextEncoding = Encoding.GetEncoding("UTF-8");
}

/// <summary>
/// Provides a fluent API for configuring and running a rendering pipeline over SVG elements.
/// </summary>
internal sealed class PipelineBuilder2
{
    private readonly ResourceScope3 scope;
    private readonly IGraphicsContext graphics;

    private Func<SvgElement, Canvas> resultFactory;

    private bool sequential;

    private readonly List<SvgElement> elements;

    private CancellationToken cancellationToken;

    /// <summary>
    /// Initializes a new instance of the <see cref="PipelineBuilder2"/> class.
    /// </summary>
    /// <param name="scope">The resource scope.</param>
    /// <param name="graphics">The graphics context.</param>
    public PipelineBuilder2(ResourceScope3 scope, IGraphicsContext graphics)
    {
        this.scope = scope;
        this.graphics = graphics;

        elements = new List<SvgElement>();
    }

    /// <summary>
    /// Uses a whole document as the single pipeline item.
    /// </summary>
    /// <param name="document">The document.</param>
    public PipelineBuilder2 UseItem(Document7 document)
    {
        // Each Use* method replaces the items, the factory and the sequential flag together, so
        // the last call wins and earlier settings never leak into it.
        elements.Clear();
        elements.Add((SvgElement)document);
        // A null factory is what tells Execute to build from the document root.
        resultFactory = null;
        sequential = false;

        return this;
    }

    /// <summary>
    /// Uses a single element rendered into an image with the given bounds.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="bounds">The bounds.</param>
    public PipelineBuilder2 UseSelector(SvgElement element, TrimmedBounds bounds)
    {
        elements.Clear();
        elements.Add(element);
        resultFactory = item => CreateImage(item, bounds);
        sequential = false;

        return this;
    }

    /// <summary>
    /// Uses a single element rendered into an image with the given bounds.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="bounds">The bounds.</param>
    /// <param name="runSequentially">Whether the items run one after another.</param>
    public PipelineBuilder2 UseSelector(SvgElement element, TrimmedBounds bounds, bool runSequentially)
    {
        elements.Clear();
        elements.Add(element);
        resultFactory = item => CreateImage(item, bounds);
        sequential = runSequentially;

        return this;
    }

    /// <summary>
    /// Uses a single element rendered into an image on the given canvas.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="canvas">The canvas.</param>
    /// <param name="runSequentially">Whether the items run one after another.</param>
    public PipelineBuilder2 UseResult(SvgElement element, Canvas canvas, bool runSequentially)
    {
        elements.Clear();
        elements.Add(element);
        resultFactory = item =>
        {
            ImageElement4 image = CreateImage(item, canvas);
            // Results built on a caller-supplied canvas start out not ready.
            image.SetReady(false);
            return image;
        };
        sequential = runSequentially;

        return this;
    }

    /// <summary>
    /// Uses a single element whose result is the given image.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="image">The image.</param>
    public PipelineBuilder2 UseFixedResult(SvgElement element, ImageElement4 image)
    {
        elements.Clear();
        elements.Add(element);
        // Every item maps to the same image instance, so the run is forced to be sequential.
        resultFactory = item => image;
        sequential = true;

        return this;
    }

    /// <summary>
    /// Uses several elements rendered into images with the given bounds.
    /// </summary>
    /// <param name="items">The elements.</param>
    /// <param name="bounds">The bounds.</param>
    public PipelineBuilder2 UseItems(IEnumerable<SvgElement> items, TrimmedBounds bounds)
    {
        elements.Clear();
        foreach (SvgElement item in items)
        {
            elements.Add(item);
        }
        resultFactory = item => CreateImage(item, bounds);
        sequential = false;

        return this;
    }

    /// <summary>
    /// Defines whether the items run one after another.
    /// </summary>
    public PipelineBuilder2 SetSequential(bool runSequentially)
    {
        // Call this after a Use* method, because every Use* call resets the flag.
        sequential = runSequentially;

        return this;
    }

    /// <summary>
    /// Defines a cancellation token for cancellation of the pipeline.
    /// </summary>
    /// <param name="token">
    /// Specific cancellation token.
    /// </param>
    public PipelineBuilder2 SetCancellation(CancellationToken token)
    {
        cancellationToken = token;

        return this;
    }

    /// <summary>
    /// Runs the pipeline with the defined items and options.
    /// </summary>
    public BoundsMeasurer Execute()
    {
        // UseItems with an empty sequence also leaves the list empty and ends up here.
        if (elements.Count == 0)
        {
            throw new InvalidOperationException("No target was defined for saving operation.");
        }

        PipelineRunner runner = new PipelineRunner(scope, graphics);
        if (elements.Count == 1)
        {
            if (elements[0] is Document7 document && resultFactory == null)
            {
                return runner.BuildRoot(document, cancellationToken);
            }
        }

        // A single Document7 with no factory was handled above; every other item list needs a
        // factory to turn elements into results.
        if (resultFactory == null)
        {
            throw new InvalidOperationException("No result factory was defined for the pipeline.");
        }

        return runner.BuildFromList(elements, resultFactory, sequential, cancellationToken);
    }

    /// <summary>
    /// Runs a single element on the given canvas.
    /// </summary>
    public FilterNode RunSingle(SvgElement element, Canvas canvas)
    {
        PipelineRunner runner = new PipelineRunner(scope, graphics);
        return runner.BuildSingle(element, canvas);
    }

    /// <summary>
    /// The clip region and scale are read from the scope each time an image is created, not when
    /// the factory is defined.
    /// </summary>
    private ImageElement4 CreateImage(SvgElement element, TrimmedBounds bounds)
    {
        ImageElement4 image = new ImageElement4(graphics, bounds, (Element6)element);
        image.SetClipRegion(scope.GetContext());
        image.SetScale(PipelineRunner.GetScale(scope));
        return image;
    }

    private ImageElement4 CreateImage(SvgElement element, Canvas canvas)
    {
        ImageElement4 image = new ImageElement4(canvas, (Element6)element);
        image.SetClipRegion(scope.GetContext());
        image.SetScale(PipelineRunner.GetScale(scope));
        return image;
    }
}
