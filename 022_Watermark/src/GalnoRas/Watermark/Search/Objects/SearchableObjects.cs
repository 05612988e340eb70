using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Search.Objects
{
    /// <summary>
    /// This class is basically a dictionary representing each searchable object. <br/>Its purpose is to provide a standard format for all searchable objects, ensuring consistency across search operations. <br/>By utilizing this class, developers can easily integrate new object types in the future without needing to modify existing search logic extensively. <br/>This approach promotes a more organized structure and simplifies the process of extending search capabilities.
    /// </summary>
    public class SearchableObjects
    {
        /// <summary>
        /// There is one setting per document family, each holding the object kinds that search
        /// should look at in that family.
        /// </summary>
        private SpreadsheetSearchableObjects spreadsheetSearchableObjects;
        private DiagramSearchableObjects diagramSearchableObjects;
        private PresentationSearchableObjects presentationSearchableObjects;
        private WordProcessingSearchableObjects wordProcessingSearchableObjects;
        private PdfSearchableObjects pdfSearchableObjects;
        private EmailSearchableObjects emailSearchableObjects;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchableObjects" /> class with all object types searchable.
        /// </summary>
        public SearchableObjects()
        {
            // Every family starts at its All value. A caller can therefore narrow one family by
            // replacing its property, and the others stay unrestricted.
            this.SpreadsheetSearchableObjects = Objects.SpreadsheetSearchableObjects.All;
            this.DiagramSearchableObjects = Objects.DiagramSearchableObjects.All;
            this.PresentationSearchableObjects = Objects.PresentationSearchableObjects.All;
            this.WordProcessingSearchableObjects = Objects.WordProcessingSearchableObjects.All;
            this.PdfSearchableObjects = Objects.PdfSearchableObjects.All;
            this.EmailSearchableObjects = Objects.EmailSearchableObjects.All;
        }

        /// <summary>
        /// Gets or sets the searchable objects' types in Spreadsheet.
        /// </summary>
        public SpreadsheetSearchableObjects SpreadsheetSearchableObjects
        {
            // The setters store values without any check. Any value of the enum type is kept as
            // given, including values outside its named members.
            get { return spreadsheetSearchableObjects; }
            set { spreadsheetSearchableObjects = value; }
        }

        /// <summary>
        /// Gets or sets the searchable objects' types in Diagram.
        /// </summary>
        public DiagramSearchableObjects DiagramSearchableObjects
        {
            // Each property is independent, and changing one family's setting has no effect on the
            // others.
            get { return diagramSearchableObjects; }
            set { diagramSearchableObjects = value; }
        }

        /// <summary>
        /// Gets or sets the searchable objects' types in Presentation.
        /// </summary>
        public PresentationSearchableObjects PresentationSearchableObjects
        {
            get { return presentationSearchableObjects; }
            set { presentationSearchableObjects = value; }
        }

        /// <summary>
        /// Gets or sets the searchable objects' types in WordProcessing.
        /// </summary>
        public WordProcessingSearchableObjects WordProcessingSearchableObjects
        {
            get { return wordProcessingSearchableObjects; }
            set { wordProcessingSearchableObjects = value; }
        }

        /// <summary>
        /// Gets or sets the searchable objects' types in PDF.
        /// </summary>
        public PdfSearchableObjects PdfSearchableObjects
        {
            get { return pdfSearchableObjects; }
            set { pdfSearchableObjects = value; }
        }

        /// <summary>
        /// Gets or sets the searchable objects' types in Email.
        /// </summary>
        public EmailSearchableObjects EmailSearchableObjects
        {
            get { return emailSearchableObjects; }
            set { emailSearchableObjects = value; }
        }
    }
}
