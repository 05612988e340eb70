namespace Aspose.Diagram
{
    /// <summary>
    /// Reads a TextBlock element from a .vsdx file.

    /// This class is internal and generally should not be used.
	/// </summary>
    internal class TextBlockMapperVsdx : sr
    {
        /// <summary>
        /// Reference to the TextBlock for which this is mapping.
        /// </summary>
        private TextBlock m_TextBlock;

        /// <summary>
        /// One handler is registered per text block cell; the handlers write straight into the
        /// given text block.
        /// </summary>
        public TextBlockMapperVsdx(TextBlock textblock, bji xmlHelper)
            : base (textblock.usv(), xmlHelper)
        {
            m_TextBlock = textblock;
            FillKeyFunc();
        }

        /// <summary>
        /// Register the Keyword functions with base class for easier mapping.

        /// i.e the right functions get called for each Keyword.

        /// </summary>
        protected void FillKeyFunc()
        {
            //add Elements
	        gmq().nlf(afj.ivy(-248660967), new zg[] { new zg(this, afj.ivy(-248569730)) });
	        // Each registration maps one element keyword to the name of a Load method below, so
	        // renaming a method means changing its matching key.
	        gmq().nlf(afj.ivy(-248660986), new zg[] { new zg(this, afj.ivy(-248569749)) });
	        gmq().nlf(afj.ivy(-248660940), new zg[] { new zg(this, afj.ivy(-248569451)) });
	        gmq().nlf(afj.ivy(-248660956), new zg[] { new zg(this, afj.ivy(-248569471)) });
	        gmq().nlf(afj.ivy(-248660909), new zg[] { new zg(this, afj.ivy(-248569432)) });
	        gmq().nlf(afj.ivy(-248660865), new zg[] { new zg(this, afj.ivy(-248569392)) });
	        gmq().nlf(afj.ivy(-248660881), new zg[] { new zg(this, afj.ivy(-248569348)) });
	        gmq().nlf(afj.ivy(-248660584), new zg[] { new zg(this, afj.ivy(-248569371)) });
	        gmq().nlf(afj.ivy(-248660604), new zg[] { new zg(this, afj.ivy(-248569587)) });
        }

        public void LoadLeftMargin()
        {
            // read the LeftMargin
            gmq(m_TextBlock.LeftMargin);
        }

        public void LoadRightMargin()
        {
            // read the RightMargin
            gmq(m_TextBlock.RightMargin);
        }

        public void LoadTopMargin()
        {
            // read the TopMargin
            gmq(m_TextBlock.TopMargin);
        }

        public void LoadBottomMargin()
        {
            // read the BottomMargin
            gmq(m_TextBlock.BottomMargin);
        }


        public void LoadVerticalAlign()
        {
            // read the VerticalAlign
            gmq(m_TextBlock.VerticalAlign.Ufe);

            // The value attribute is read as an integer and cast to the enumeration; when it is
            // missing, int.MinValue is cast as well, so the value is not checked against the
            // defined members.
            m_TextBlock.VerticalAlign.Value = (VerticalAlignValue)gms().qtu(afj.ivy(-248696840), int.MinValue);
        }



        public void LoadTextBkgnd()                                 
        {
            // read the TextBkgnd
            gmq(m_TextBlock.TextBkgnd);
        }


        public void LoadDefaultTabStop()
        {
            // read the DefaultTabStop
            gmq(m_TextBlock.DefaultTabStop);
        }


        public void LoadTextDirection()
        {
            // read the TextDirection
            gmq(m_TextBlock.TextDirection.Ufe);

            // As with the vertical alignment, a missing value becomes int.MinValue cast to the
            // enumeration rather than a default member.
            m_TextBlock.TextDirection.Value = (TextDirectionValue)gms().qtu(afj.ivy(-248696840), int.MinValue);
        }


        public void LoadTextBkgndTrans()
        {
            // read the TextBkgndTrans
            gmq(m_TextBlock.TextBkgndTrans);
        }


    }
}
