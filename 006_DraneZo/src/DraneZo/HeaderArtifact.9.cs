namespace DraneZo
{
    /// <summary>
    /// Class describing header artifacts.
    /// </summary>
    public class HeaderArtifact : Artifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderArtifact"/> class.
        /// </summary>
        public HeaderArtifact()
            : base(Artifact.ArtifactType.Pagination, Artifact.ArtifactSubtype.Header)
        {
            // Header artifacts start aligned to the top.
            this.gwsy = VerticalAlignment.Top;
        }

        /// <summary>
        /// The copy is a fresh header with default settings. No state of this instance is carried
        /// into it.
        /// </summary>
        internal override Artifact CreateCopy()
        {
            return new HeaderArtifact();
        }

        internal override void ApplyToXForm(XForm form)
        {
            // With nothing from gwui() there is nothing to add, and the form is left unchanged.
            if (this.gwui() == null)
            {
                return;
            }

            form.heno.GetParent().AddByName(StringDecoder.cnxq(-1297997486), this.gwui());
        }
    }
}
