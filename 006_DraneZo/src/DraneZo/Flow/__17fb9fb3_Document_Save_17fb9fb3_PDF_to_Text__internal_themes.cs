using System;
using DraneZo;

namespace DraneZo.Flow
{
    /// <summary>
    /// Base visitor that will be used for structure recognition.
    /// </summary>
    public class StructureRecognitionVisitor : IStructureRecognitionVisitor
    {
        /// <summary>
        /// Called whenever document processing is started.
        /// </summary>
        public virtual void StartDocument()
        {
        }

        /// <summary>
        /// Called whenever document processing is finished.
        /// </summary>
        public virtual void EndDocument()
        {
        }

        /// <summary>
        /// Called whenever the tag for table is found during structure tags navigation.
        /// </summary>
        /// <param name="table">Table</param>
        public virtual void VisitTable(Table table)
        {
        }

        /// <summary>
        /// Called whenever the Paragraph/BlockQuote tag is found during structure tags navigation.
        /// </summary>
        /// <param name="paragraph">Paragraph or BlockQuote.</param>
        public virtual void VisitParagraph(BaseParagraph paragraph)
        {
        }

        /// <summary>
        /// Called whenever the Section tag end is found during structure tags navigation.
        /// </summary>
        /// <param name="marginInfo">Section margin info in mm. Relative to the abovesection marign or to the page margin if none. Null if could not be defined.</param>
        public virtual void VisitSectionEnd(MarginInfo marginInfo)
        {
        }

        /// <summary>
        /// Method that will navigate structure tags and call StartDocument at the beginning, then call 
        /// VisitTable/VisitParagraph based on tags type, corresponging to ISO32000 s.14.8.4 Standard Structure Types.
        /// </summary>
        /// <param name="document">The document that will be checked from the first page.</param>
        public virtual void Recognize(Document document)
        {
            // Null page with a document means the whole document is walked, starting from the
            // first page.
            EnhancedFlowSaver.Recognize(null, document, this);
        }

        /// <summary>
        /// Method that will navigate structure tags and call StartDocument at the beginning, then call 
        /// VisitTable/VisitParagraph based on tags type, corresponging to ISO32000 s.14.8.4 Standard Structure Types.
        /// </summary>
        /// <param name="page">The page that will checked.</param>
        public virtual void Recognize(Page page)
        {
            // Null document with a page limits the walk to that page's structure tags.
            EnhancedFlowSaver.Recognize(page, null, this);
        }
    }
}

namespace DraneZo
{
    /// <summary>
    /// Represents the options which would be used in the font embedding process.
    /// </summary>
    public class FontEmbeddingOptions
    {
        /// <summary>
        /// Backing field for UseDefaultSubstitution; the property adds no checks, so any assigned
        /// value is kept as is.
        /// </summary>
        private bool useDefaultSubstitution;

        /// <summary>
        /// Initializes a new instance of the <see cref="FontEmbeddingOptions"/> class.
        /// </summary>
        public FontEmbeddingOptions()
        {
            // Explicit false keeps the documented default visible; with false, fonts follow the
            // normal embedding rules.
            UseDefaultSubstitution = false;
        }

        /// <summary>
        /// Indicates whether the default font substitution mechanism is enabled.
        /// Corresponding property to true means using default font substitution only, not embedding
        /// fonts using font embedding rules.
        /// The default value is false.
        /// </summary>
        public bool UseDefaultSubstitution { get => useDefaultSubstitution; set => useDefaultSubstitution = value; }
    }

    /// <summary>
    /// Represents a footer artifact.
    /// </summary>
    public class FooterArtifact : Artifact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FooterArtifact"/> class
        /// by initializing <see cref="Type"/> as <see cref="ArtifactType.Pagination"/> and <see cref="Subtype"/> as <see cref="ArtifactSubtype.Footer"/>.
        /// Also initializes <see cref="VerticalAlignment"/> as <see cref="VerticalAlignment.Bottom"/>.
        /// </summary>
        public FooterArtifact() : base(ArtifactType.Pagination, ArtifactSubtype.Footer)
        {
            // Sets the inherited field directly rather than a property, so footers default to the
            // page bottom.
            this.verticalAlignment = VerticalAlignment.Bottom;
        }

        /// <summary>
        /// Each subclass returns its own type here, so a copy made through the base Artifact stays
        /// a footer with the same type, subtype and alignment.
        /// </summary>
        internal override Artifact CreateNew()
        {
            // A fresh instance comes back with only the constructor defaults; the caller must copy
            // any content or positioning from the source.
            return new FooterArtifact();
        }
    }
}
