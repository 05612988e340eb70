/// <summary>
/// Title uses a get/set overload pair, while keywords and info use separately named SetKeywords and
/// SetInfo methods; keywords are a List of strings.
/// </summary>
internal interface IMetadata
{
    string Title();

    void Title(
        string p0);

    global::System.Collections.Generic.List<string> Keywords();

    void SetKeywords(
        global::System.Collections.Generic.List<string> p0);

    global::yni Info();

    void SetInfo(
        global::yni p0);
}
