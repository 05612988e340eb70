/*
 * Factory contract with two parallel families of seven methods each. One family returns oxm and
 * ends every call with a name; the other returns bmk<Document2> and takes no name. Input comes
 * from a Document2, a RenderOptions2 source, a path string, or a path paired with a basePath, and
 * the source and path variants may also take an mnb mode. Every method takes uev settings and
 * OpenOptions.
 */
using System.Xml.Serialization;
using System.Xml.Xsl;

internal interface IBlockFactory {
    oxm CreateBlock(Document2 document, uev settings, OpenOptions options, string name);
    oxm CreateBlockFromSource(RenderOptions2 source, uev settings, OpenOptions options, string name);
    oxm CreateBlockFromSourceWithMode(RenderOptions2 source, mnb mode, uev settings, OpenOptions options, string name);
    oxm CreateNamedBlock(string path, uev settings, OpenOptions options, string name);
    oxm CreateNamedBlockWithMode(string path, mnb mode, uev settings, OpenOptions options, string name);
    /// <summary>
    /// Pair variants take a second basePath string alongside the main path.
    /// </summary>
    oxm CreateNamedBlockPair(string path, string basePath, uev settings, OpenOptions options, string name);
    oxm CreateNamedBlockPairWithMode(string path, string basePath, mnb mode, uev settings, OpenOptions options, string name);
    /// <summary>
    /// The result methods mirror the seven oxm methods one-for-one, with the trailing name
    /// parameter dropped.
    /// </summary>
    bmk<Document2> CreateBlockResult(Document2 document, uev settings, OpenOptions options);
    bmk<Document2> CreateBlockResultFromSource(RenderOptions2 source, uev settings, OpenOptions options);
    bmk<Document2> CreateBlockResultFromSourceWithMode(RenderOptions2 source, mnb mode, uev settings, OpenOptions options);
    bmk<Document2> CreateNamedBlockResult(string path, uev settings, OpenOptions options);
    bmk<Document2> CreateNamedBlockResultWithMode(string path, mnb mode, uev settings, OpenOptions options);
    bmk<Document2> CreateNamedBlockPairResult(string path, string basePath, uev settings, OpenOptions options);
    bmk<Document2> CreateNamedBlockPairResultWithMode(string path, string basePath, mnb mode, uev settings, OpenOptions options);
}
