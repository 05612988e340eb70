namespace Aspose.Diagram
{
    /// <summary>
    /// Reads the Tabs elements from a .vsdx file.

    /// This class is internal and generally should not be used.
	/// </summary>
    internal class TabsMapperVsdx : ael
    {        
        private TabsCollection m_tabs;

        /// <summary>
        /// Each tab set read under this parent is appended to the given collection in file order.
        /// </summary>
        public TabsMapperVsdx(ga parentNode, TabsCollection tabs, bji xmlHelper)
            : base(parentNode, xmlHelper) 
        {
            m_tabs = tabs;
            FillKeyFunc();
        }

        /// <summary>

        /// Register the Keyword functions with base class for easier mapping.

        /// i.e the right functions get called for each Keyword.

        /// </summary>

        protected void FillKeyFunc()
        {
            //add elements
            gmq().nlf(afj.ivy(-248692974), new zg[] { new zg(this, afj.ivy(-248569834)) });
        }

        public void NewTabs()
        {
            // The new tab set is created on the node of this mapper, not on the collection it is
            // added to.
            TabCollection newTabs = new TabCollection(gmr());

            // int.MinValue is the value used when the index attribute is absent, so a tab set
            // without an index keeps that value.
            newTabs.IX = gms().qtu(afj.ivy(-248692817), int.MinValue);


            new awr(newTabs, gms()).Load();

            // The set is added only after its child tabs are loaded, so the collection never holds
            // a partly read set.
            m_tabs.Add(newTabs);
        }
    }
}
