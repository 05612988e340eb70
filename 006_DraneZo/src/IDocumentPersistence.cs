/*
 * Component whose document is read from a Stream but written out through a HostContext, so loading
 * and saving go through different channels.
 */
using System.IO;

internal interface IDocumentPersistence : IComponent
{
    void LoadFrom(Stream stream);

    void SaveTo(HostContext context);
}
