namespace DraneZo
{
    using DraneZo.Text;

    /// <summary>
    /// Represents artifact object for header block.
    /// </summary>
    public class HeaderArtifact : Artifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderArtifact" /> class.
        /// </summary>
        public HeaderArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Header)
        {
            // Every new header starts with hdll set to VerticalAlignment.Top.
            this.hdll = VerticalAlignment.Top;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Artifact instance.</returns>
        internal override Artifact CreateArtifact()
        {
            // Returns a new header with constructor values, so nothing from this instance is
            // carried over.
            return new HeaderArtifact();
        }

        /// <summary>
        /// Process artifact to <see cref="XForm" />.
        /// </summary>
        /// <param name="xForm">Target form.</param>
        internal override void ApplyToForm(XForm xForm)
        {
            // When hdmv() returns null, the form is left unchanged.
            if (this.hdmv() == null)
            {
                return;
            }

            xForm.hlmf.GetCollection().__n7b36a0e3187a9129ea0e54e1("Taxonomy", (IDocumentNode2)this.hdmv());
        }
    }
}
