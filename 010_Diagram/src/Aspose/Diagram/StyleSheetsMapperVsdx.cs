 
namespace Aspose.Diagram
{
    /// <summary>
    /// Reads a StyleSheet element from a .vsdx file.

    /// This class is internal and generally should not be used.

    /// </summary>

    internal class StyleSheetsMapperVsdx : sr
    {
        /// <summary>
        /// Reference to the StyleSheet for which this is mapping.
        /// </summary>
        private StyleSheetCollection m_styleSheets;

        /// <summary>
        /// The diagram.
        /// </summary>
        private Diagram m_diagram;
            
        /// <summary>
        /// Builds the mapper for the style sheet list of one diagram; the base class is given the
        /// collection's own node, so keyword lookups resolve against that collection.
        /// </summary>
        public StyleSheetsMapperVsdx(Diagram diagram, StyleSheetCollection styleSheets, bji xmlHelper)
            : base (styleSheets.urc(), xmlHelper)
        {
            m_diagram = diagram;
            m_styleSheets = styleSheets;
            // Handlers must be registered before any reading starts, otherwise child elements
            // would find no function to dispatch to.
            FillKeyFunc();
        }

        /// <summary>
        /// Register the Keyword functions with base class for easier mapping.
        /// </summary>
        protected void FillKeyFunc()
        {
            //add elements
            gmq().nlf(afj.ivy(-248757913), new zg[] { new zg(this, afj.ivy(-248568940)) });
        }

        /// <summary>
        /// Reads the child elements, then finalizes the style sheet collection.
        /// </summary>
        protected override void ReadChildElements()
        {
            //normal XML-style reading of the child _elements
            base.ReadChildElements();

            //The finalized Style Sheets Reference Collection.
            m_styleSheets.urg();
        }

        /// <summary>
        /// Called once for each style sheet child element; each call creates a separate style
        /// sheet, so duplicates in the file become separate entries.
        /// </summary>
        public void LoadStyleSheet()
        {
            //Create the Style Sheet
            StyleSheet newStyleSheet = new StyleSheet(m_styleSheets.urc());

            //Load the Style Sheet data
            new StyleSheetMapperVsdx(m_diagram, newStyleSheet, gms()).Load();

            //Add the Style Sheet data to the collection of style sheets in the diagram
            m_styleSheets.Add(newStyleSheet);
        }
	}
}
