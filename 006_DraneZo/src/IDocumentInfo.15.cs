/// <summary>
/// Document-information accessors with no setters: string entries such as Title, Author, Subject
/// and dates, an lzr Root, and string-keyed bip maps.
/// </summary>
internal interface IDocumentInfo : IDocumentNode2, INode
{
    global::lzr Root();

    global::System.String Title();

    global::System.String Author();

    /// <summary>
    /// The value type of Properties' outer map is the same bip type that GetSection returns for a
    /// string key.
    /// </summary>
    global::bip<string, bip<string, IPdfElement>> Properties();

    global::System.String Font();

    global::System.String Subject();

    global::System.String Keywords();

    global::System.String Creator();

    global::System.String Producer();

    global::System.String CreationDate();

    global::System.String ModificationDate();

    global::System.String Version();

    global::bip<string, IPdfElement> GetSection(string p0);
}
