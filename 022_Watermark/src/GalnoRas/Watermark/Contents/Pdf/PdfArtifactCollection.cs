/*
 * Mirrors the page's artifacts as PdfArtifact wrappers, built once in the constructor;
 * InternalRemoveItem deletes the wrapped artifact from the page's ArtifactCollection.
 */
using DraneZo;
using GalnoRas.Watermark.Common;
using aspose = DraneZo.ArtifactCollection;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Contains portion of the <see cref="PdfPage"/>'s artifacts.
    /// </summary>
    public class PdfArtifactCollection : RemoveOnlyListBase<PdfArtifact>
    {
        private readonly PdfPage page;
        private readonly aspose artifacts;

        internal PdfArtifactCollection(PdfPage page)
        {
            this.page = page;
            this.artifacts = page.GetPage().Artifacts;

            // Library collection indexes start at 1, so the loop runs to Count inclusive.
            for (int i = 1; i <= this.artifacts.Count; i++)
                GetCollection().Add(new PdfArtifact(this.artifacts[i], page));
        }

        internal void AddArtifact(Artifact artifact)
        {
            // Adds only a wrapper; the page's ArtifactCollection is not changed here.
            this.GetCollection().Add(new PdfArtifact(artifact, this.page));
        }

        internal override void InternalRemoveItem(PdfArtifact item)
        {
            this.artifacts.Delete(item.Artifact);
        }
    }
}
