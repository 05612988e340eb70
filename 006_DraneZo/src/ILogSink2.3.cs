/// <summary>
/// Receives diagnostic reports and extends the log base interface. Most methods take the sending
/// object, a string sl and an IImageInfo context. Each adds its own payload, such as text, a pair
/// of strings, a kru argument, a boolean flag, an opb operator or a jfv type. ReportStart takes
/// only the sender and the context, and ReportEnd takes only the sender.
/// </summary>
internal interface ILogSink2 : ILogBase
{
    void ReportArgument(object sender, string sl, kru arg, IImageInfo c);
    /// <summary>
    /// The downward flag travels with the two strings that mark the range.
    /// </summary>
    void ReportRange(object sender, string sl, string first, string second, bool downward, IImageInfo c);
    void ReportArgumentText(object sender, string sl, kru arg, string text, IImageInfo c);
    void ReportDirection(object sender, string sl, string text, bool downward, IImageInfo c);
    void ReportText(object sender, string sl, string text, IImageInfo c);
    /// <summary>
    /// The full flag is passed alongside the text to qualify it.
    /// </summary>
    void ReportTextMode(object sender, string sl, string text, bool full, IImageInfo c);
    void ReportWarning(object sender, string sl, string text, IImageInfo c);
    void ReportError(object sender, string sl, string text, IImageInfo c);
    void ReportStart(object sender, IImageInfo c);
    void ReportNote(object sender, string sl, string text, IImageInfo c);
    void ReportValue(object sender, string sl, string text, IImageInfo c);
    /// <summary>
    /// Pairs a kru argument with a visible flag instead of text.
    /// </summary>
    void ReportVisibility(object sender, string sl, kru arg, bool visible, IImageInfo c);
    /// <summary>
    /// The opb value says how the first and second strings were compared.
    /// </summary>
    void ReportComparison(object sender, string sl, string first, string second, opb op, IImageInfo c);
    void ReportName(object sender, string sl, string text, IImageInfo c);
    void ReportLocation(object sender, string sl, IImageInfo c);
    void ReportType(object sender, string sl, jfv t, IImageInfo c);
    void ReportPair(object sender, string sl, string first, string second, IImageInfo c);
    void ReportKeyword(object sender, string sl, string text, IImageInfo c);
    void ReportSelector(object sender, string sl, string text, IImageInfo c);
    void ReportProperty(object sender, string sl, string text, IImageInfo c);
    void ReportUnit(object sender, string sl, string text, IImageInfo c);
    /// <summary>
    /// The ext flag accompanies the text as an extra boolean qualifier.
    /// </summary>
    void ReportExtension(object sender, string sl, string text, bool ext, IImageInfo c);
    /// <summary>
    /// Carries no text, only the sl string and the context.
    /// </summary>
    void ReportMissing(object sender, string sl, IImageInfo c);
    void ReportUnexpected(object sender, string sl, IImageInfo c);
    void ReportEnd(object sender);
    /// <summary>
    /// Same parameters as ReportArgument, kept separate so implementations can treat invalid
    /// arguments differently.
    /// </summary>
    void ReportInvalidArgument(object sender, string sl, kru arg, IImageInfo c);
    void ReportUnsupported(object sender, string sl, IImageInfo c);
}
