/// <summary>
/// Three Open overloads take mto options plus an opener, a path or a stream.
/// </summary>
internal interface IDocumentLoader {
    mvo<abhs.abht, mto> Open(mto options, IStreamOpener opener);
    mvo<abhs.abht, mto> Open(mto options, string path);
    mvo<abhs.abht, mto> Open(mto options, System.IO.Stream stream);
}
