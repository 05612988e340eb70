/// <summary>
/// Builds from a ContentDocument, a Url or strings, with optional ybu settings plus bbp options and
/// a kcb callback. Seven Build overloads return olx and take a trailing name; seven BuildCore
/// overloads take the same inputs without the name and return qln&lt;ContentDocument&gt;. Among
/// string inputs, one leading string selects the path form and two select the content-plus-baseUri
/// form, so Build("a", opts, cb, "n") and Build("a", "b", opts, cb, "n") reach different overloads.
/// </summary>
internal interface ITableBuilder
{
    olx Build(ContentDocument document, bbp options, kcb callback, string name);

    olx Build(Url url, bbp options, kcb callback, string name);

    olx Build(Url url, ybu settings, bbp options, kcb callback, string name);

    olx Build(string path, bbp options, kcb callback, string name);

    olx Build(string path, ybu settings, bbp options, kcb callback, string name);

    olx Build(string content, string baseUri, bbp options, kcb callback, string name);

    olx Build(string content, string baseUri, ybu settings, bbp options, kcb callback, string name);

    qln<ContentDocument> BuildCore(ContentDocument document, bbp options, kcb callback);

    qln<ContentDocument> BuildCore(Url url, bbp options, kcb callback);

    qln<ContentDocument> BuildCore(Url url, ybu settings, bbp options, kcb callback);

    qln<ContentDocument> BuildCore(string path, bbp options, kcb callback);

    qln<ContentDocument> BuildCore(string path, ybu settings, bbp options, kcb callback);

    qln<ContentDocument> BuildCore(string content, string baseUri, bbp options, kcb callback);

    qln<ContentDocument> BuildCore(string content, string baseUri, ybu settings, bbp options, kcb callback);
}
