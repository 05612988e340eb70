/*
 * Loads a jfd document from a LocaleRef, a path or a stream; all three return the same hwg result
 * type.
 */
using System.IO;

[global::ComponentVersion(global::AttributeTarget.dw3)]
internal interface IDocumentLoader
{
    global::hwg<global::ngm.ngn, global::jfd> LoadDocument(global::jfd document, global::LocaleRef source);
    global::hwg<global::ngm.ngn, global::jfd> LoadDocumentFromPath(global::jfd document, string path);
    global::hwg<global::ngm.ngn, global::jfd> LoadDocumentFromStream(global::jfd document, Stream stream);
}
