 
namespace Aspose.Diagram
{
    /// <summary>
    /// Reads a Text Transform element from a .vsdx file.

    /// This class is internal and generally should not be used.
	/// </summary>
    internal class TextXFormMapperVsdx : sr
    {
        /// <summary>
        /// Reference to the TextXForm for which this is mapping.
        /// </summary>
        private TextXForm m_TextXForm;

        /// <summary>
        /// Maps the text transform cells; each handler below fills the cell of the same name on the
        /// given transform.
        /// </summary>
        public TextXFormMapperVsdx(TextXForm textXForm, bji xmlHelper)
            : base (textXForm.utp(), xmlHelper)
        {
            m_TextXForm = textXForm;
            FillKeyFunc();
        }

        /// <summary>
        /// Register the Keyword functions with base class for easier mapping.

        /// i.e the right functions get called for each Keyword.

        /// </summary>
        protected void FillKeyFunc()
        {
            // add Elements
	        gmq().nlf(afj.ivy(-248660559), new zg[] { new zg(this, afj.ivy(-248567878)) });
	        // Each element keyword maps to one Load method by name; a key and its method name have
	        // to be changed together.
	        gmq().nlf(afj.ivy(-248660573), new zg[] { new zg(this, afj.ivy(-248567896)) });
	        gmq().nlf(afj.ivy(-248660523), new zg[] { new zg(this, afj.ivy(-248567850)) });
	        gmq().nlf(afj.ivy(-248660540), new zg[] { new zg(this, afj.ivy(-248567867)) });
	        gmq().nlf(afj.ivy(-248660492), new zg[] { new zg(this, afj.ivy(-248567823)) });
	        gmq().nlf(afj.ivy(-248660507), new zg[] { new zg(this, afj.ivy(-248568038)) });
	        gmq().nlf(afj.ivy(-248660718), new zg[] { new zg(this, afj.ivy(-248568057)) });
        }

        public void LoadTxtPinX()
        {
            // read the TxtPinX
            gmq(m_TextXForm.TxtPinX);
        }

        public void LoadTxtPinY()
        {
            // read the TxtPinY
            gmq(m_TextXForm.TxtPinY);
        }

        public void LoadTxtWidth()
        {
            // read the TxtWidth
            gmq(m_TextXForm.TxtWidth);
        }

        public void LoadTxtHeight()
        {
            // read the TxtHeight
            gmq(m_TextXForm.TxtHeight);
        }

        public void LoadTxtLocPinX()
        {
            // read the TxtLocPinX
            gmq(m_TextXForm.TxtLocPinX);
        }

        public void LoadTxtLocPinY()
        {
            // read the TxtLocPinY
            gmq(m_TextXForm.TxtLocPinY);
        }

        public void LoadTxtAngle()
        {
            // read the TxtAngle
            gmq(m_TextXForm.TxtAngle);
        }
	}
}
