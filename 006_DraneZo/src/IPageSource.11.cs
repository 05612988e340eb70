/// <summary>
/// Page view where Width and Opacity can be read and written as Double and Height can only be read.
/// Page, Source and Bounds return their own types.
/// </summary>
internal interface IPageSource
{
    global::iwn Page();

    global::System.Double Width();

    void Width(global::System.Double p0);

    global::System.Double Height();

    global::cez Source();

    global::xqt Bounds();

    global::System.Double Opacity();

    void Opacity(global::System.Double p0);

    /// <summary>
    /// Redeclaring ToString here costs implementers nothing, because the public object.ToString
    /// they inherit already satisfies it.
    /// </summary>
    global::System.String ToString();
}
