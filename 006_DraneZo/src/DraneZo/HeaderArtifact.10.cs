/*
 * A pagination artifact of subtype Header, aligned to the top by default, that places its
 * background into a form's catalog when one is set.
 */
using System.Drawing.Drawing2D;
using DraneZo.Text;
using DraneZo.Operators;
using DraneZo.Text.Builder;
using f  = System.IO;
using DraneZo.GraphicsModel;
using DraneZo.LowLevel;


namespace DraneZo
{
    public class HeaderArtifact : Artifact
    {
        public HeaderArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Header)
        {
            _verticalAlignment = VerticalAlignment.Top;
        }

        internal override Artifact HardClone()
        {
            return new HeaderArtifact();
        }

        internal override void PutContentToForm(XForm form)
        {
           // Without a background nothing is added. Otherwise the background goes under the
           // "backgroundArtif" key.
           if (this.GetBackground() == null)
                return;

            form.EngineObject.GetCatalog().Add("backgroundArtif", this.GetBackground());
        }
    }
}
