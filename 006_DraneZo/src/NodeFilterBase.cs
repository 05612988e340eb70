/*
 * COM-visible abstract filter that decides for each IDocumentRef node whether to accept it.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal abstract class NodeFilterBase {
    public abstract bool AcceptNode(IDocumentRef node);
}
