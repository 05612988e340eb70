/// <summary>
/// Writes a page given as a wus, an INodeMatcher2 or a path. Optional arguments are a dpt format
/// and a base URI, and every overload takes options and a context.
/// </summary>
internal interface IPageWriter
{
    /// <summary>
    /// Overloads that end with a name return a single jyo.
    /// </summary>
    jyo Write(wus page, poe options, zyo context, string name);

    jyo Write(INodeMatcher2 matcher, poe options, zyo context, string name);

    jyo Write(INodeMatcher2 matcher, dpt format, poe options, zyo context, string name);

    jyo Write(string path, poe options, zyo context, string name);

    jyo Write(string path, dpt format, poe options, zyo context, string name);

    jyo Write(string path, string baseUri, poe options, zyo context, string name);

    jyo Write(string path, string baseUri, dpt format, poe options, zyo context, string name);

    /// <summary>
    /// Overloads without a name return a cxf&lt;wus&gt; instead of a jyo.
    /// </summary>
    cxf<wus> Write(wus page, poe options, zyo context);

    cxf<wus> Write(INodeMatcher2 matcher, poe options, zyo context);

    cxf<wus> Write(INodeMatcher2 matcher, dpt format, poe options, zyo context);

    cxf<wus> Write(string path, poe options, zyo context);

    cxf<wus> Write(string path, dpt format, poe options, zyo context);

    cxf<wus> Write(string path, string baseUri, poe options, zyo context);

    cxf<wus> Write(string path, string baseUri, dpt format, poe options, zyo context);
}
