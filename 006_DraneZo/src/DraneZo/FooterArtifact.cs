using DraneZo.Text;
using DraneZo.Operators;

namespace DraneZo
{
    /// <summary>
    /// Artifact with Subtype Footer.
    /// </summary>
    public class FooterArtifact : Artifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FooterArtifact"/> class.
        /// </summary>
        public FooterArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Footer)
        {
            // Set the default vertical alignment to bottom
            this.verticalAlignment = VerticalAlignment.Bottom;
        }

        /// <summary>
        /// Returns a new FooterArtifact, which takes the Footer subtype and bottom alignment from
        /// its constructor.
        /// </summary>
        internal override Artifact CreateInstance()
        {
            return new FooterArtifact();
        }
    }
}
