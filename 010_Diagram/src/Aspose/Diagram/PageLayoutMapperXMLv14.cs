/*
 * Extends the PageLayout mapper with the AvoidPageBreaks setting. It adds a key to the inherited
 * table whose bbh array holds only the load method. Save writes that element itself, after the
 * inherited output, and only when its value is not default.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal class PageLayoutMapperXMLv14 : PageLayoutMapperXML
    {


        /// <summary>
        /// The base class's field is private, so this class keeps its own reference to the same
        /// PageLayout.
        /// </summary>
        private PageLayout m_PageLayout;

        public PageLayoutMapperXMLv14(PageLayout pageLayout, asw xmlHelper)
            : base(pageLayout, xmlHelper)
        {
            this.m_PageLayout = pageLayout;
        }

        #region OverridedMethods
        protected override void FillKeyFunc()
        {
            base.FillKeyFunc();
            //v14
            this.usc().lro("AvoidPageBreaks", new bbh[] { new bbh(this, nameof(LoadAvoidPageBreaks)) });
        }

        public override void Save()
        {
            // Nothing is written when usd().dne() is true. Otherwise, the AvoidPageBreaks element
            // goes between uug and the parameterless uuh, after everything base.Save wrote.
            if (!this.usd().dne())
            {
                base.Save();
                if (!this.m_PageLayout.AvoidPageBreaks.IsDefault)
                {
                    this.usb().uug(this.usd().edp(), boc.Ctor2Type3);
                    this.SaveAvoidPageBreaks("AvoidPageBreaks");
                    this.usb().uuh();
                }
            }
        }

        #endregion

        #region Load methods

        public void LoadAvoidPageBreaks()
        {
            this.esa(this.m_PageLayout.AvoidPageBreaks);
        }

        #endregion
        #region Save methods

        public void SaveAvoidPageBreaks(string element)
        {
            this.esa(element, this.m_PageLayout.AvoidPageBreaks, boc.Ctor2Type3);
        }
        #endregion
    }
}
