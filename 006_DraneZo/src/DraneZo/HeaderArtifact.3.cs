namespace DraneZo
{
    /// <summary>
    /// Represents header artifact.
    /// </summary>
    public class HeaderArtifact : Artifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderArtifact"/> class.
        /// </summary>
        public HeaderArtifact()
            : base(ArtifactType.Pagination, ArtifactSubtype.Header)
        {
            this.hdbw = VerticalAlignment.Top;
        }

        /// <summary>
        /// Returns a fresh header with default settings, not a copy of this one.
        /// </summary>
        internal override Artifact CreateInstance()
        {
            return new HeaderArtifact();                
        }

        internal override void ApplyTo(XForm form)
        {
            // Does nothing when hddg() returns null, so no entry is written to the form.
            if (hddg() == null)
                return;
            form.hlec.__nce988007bbac7410c647fb11().__n015ae0946d4d309b01699e0f(ResourceStrings.ezih(936620928), hddg());
        }
    }
}
