/// <summary>
/// Draws seven element kinds, each to a jki result. Every kind has one overload taking an
/// HtmlDocument and one taking a qmg document, each with a path string. Four kinds add a third
/// overload that sends output to an IStreamArchive instead of a path.
/// </summary>
internal interface IElementDrawer
{
    jki DrawElement(HtmlDocument document, auu element, string path);
    jki DrawElement(qmg document, auu element, string path);
    /// <summary>
    /// Archive overloads exist only for auu, fcd, qgw and axx, and each one takes a qmg document.
    /// An HtmlDocument always goes with a path string.
    /// </summary>
    jki DrawElement(qmg document, auu element, IStreamArchive archive);
    jki DrawElement(HtmlDocument document, rio element, string path);
    jki DrawElement(qmg document, rio element, string path);
    jki DrawElement(HtmlDocument document, adb element, string path);
    jki DrawElement(qmg document, adb element, string path);
    jki DrawElement(HtmlDocument document, fcd element, string path);
    jki DrawElement(qmg document, fcd element, string path);
    jki DrawElement(qmg document, fcd element, IStreamArchive archive);
    jki DrawElement(HtmlDocument document, qgw element, string path);
    jki DrawElement(qmg document, qgw element, string path);
    jki DrawElement(qmg document, qgw element, IStreamArchive archive);
    jki DrawElement(HtmlDocument document, oq element, string path);
    jki DrawElement(qmg document, oq element, string path);
    jki DrawElement(HtmlDocument document, axx element, string path);
    jki DrawElement(qmg document, axx element, string path);
    jki DrawElement(qmg document, axx element, IStreamArchive archive);
}
