using DraneZo.Text;
using DraneZo.Drawing;

namespace DraneZo
{
    /// <summary>
    /// This class describes visual element - header artifact
    /// </summary>
    public class HeaderArtifact : Artifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderArtifact"/> class. 
        /// </summary>
        public HeaderArtifact() : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Header)
        {
            // Headers default to top alignment. The base constructor has already fixed the type to
            // Pagination and the subtype to Header.
            verticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Creates an empty object of the same type
        /// </summary>
        /// <returns>
        /// Empty header object
        /// </returns>
        internal override Artifact CreateInstance()
        {
            // Returns a fresh header with default settings, so a copy keeps the header type and
            // subtype.
            return new HeaderArtifact();
        }

        /// <summary>
        /// Apply artifact settings to the form
        /// </summary>
        /// <param name="form">Form object</param>
        internal override void ApplyTo(XForm form)
        {
            // If no Subtype2 is set, the form is left unchanged.
            if (GetSubtype2() == null)
                return;

            form.innerForm.GetRoot().Set("Subtype2", GetSubtype2());
        }
    }
}
