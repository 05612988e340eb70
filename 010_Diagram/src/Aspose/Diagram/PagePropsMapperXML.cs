/*
 * Binds the page-level properties of a PageProps object to named elements, in the same pattern as
 * the PageLayout mapper. The constructor passes pageprops.xkh() and the asw helper to ir and keeps
 * the object. FillKeyFunc pairs each of thirteen element names with a load method and a save
 * method, and ReadAttributes and SaveAttributes carry the Del attribute. Plain cells go through
 * esa alone, while DrawingSizeType, DrawingScaleType, UIVisibility and ShdwType also convert an
 * integer to or from their enum types.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal class PagePropsMapperXML : ir
    {


        /// <summary>
        /// The same instance given to the constructor; the load methods fill it and the save
        /// methods read it.
        /// </summary>
        private PageProps m_PageProps;

        /// <summary>
        /// pageprops must be non-null, since xkh() is called on it before the base constructor
        /// runs.
        /// </summary>
        public PagePropsMapperXML(PageProps pageprops, asw xmlHelper)
            : base(pageprops.xkh(), xmlHelper)
        {
            this.m_PageProps = pageprops;
        }

        #region OverridedMethods
        /// <summary>
        /// Element names are literals, while method names come from nameof; for example,
        /// "PageWidth" maps to LoadPageWidth and then SavePageWidth, in that order. Adding a
        /// property needs a line here and both methods.
        /// </summary>
        protected override void FillKeyFunc()
        {
            this.usc().lro("PageWidth", new bbh[] { new bbh(this, nameof(LoadPageWidth)), new bbh(this, nameof(SavePageWidth)) });
            this.usc().lro("PageHeight", new bbh[] { new bbh(this, nameof(LoadPageHeight)), new bbh(this, nameof(SavePageHeight)) });
            this.usc().lro("ShdwOffsetX", new bbh[] { new bbh(this, nameof(LoadShdwOffsetX)), new bbh(this, nameof(SaveShdwOffsetX)) });
            this.usc().lro("ShdwOffsetY", new bbh[] { new bbh(this, nameof(LoadShdwOffsetY)), new bbh(this, nameof(SaveShdwOffsetY)) });
            this.usc().lro("PageScale", new bbh[] { new bbh(this, nameof(LoadPageScale)), new bbh(this, nameof(SavePageScale)) });
            this.usc().lro("DrawingScale", new bbh[] { new bbh(this, nameof(LoadDrawingScale)), new bbh(this, nameof(SaveDrawingScale)) });
            this.usc().lro("DrawingSizeType", new bbh[] { new bbh(this, nameof(LoadDrawingSizeType)), new bbh(this, nameof(SaveDrawingSizeType)) });
            this.usc().lro("DrawingScaleType", new bbh[] { new bbh(this, nameof(LoadDrawingScaleType)), new bbh(this, nameof(SaveDrawingScaleType)) });
            this.usc().lro("InhibitSnap", new bbh[] { new bbh(this, nameof(LoadInhibitSnap)), new bbh(this, nameof(SaveInhibitSnap)) });
            this.usc().lro("UIVisibility", new bbh[] { new bbh(this, nameof(LoadUIVisibility)), new bbh(this, nameof(SaveUIVisibility)) });
            this.usc().lro("ShdwType", new bbh[] { new bbh(this, nameof(LoadShdwType)), new bbh(this, nameof(SaveShdwType)) });
            this.usc().lro("ShdwObliqueAngle", new bbh[] { new bbh(this, nameof(LoadShdwObliqueAngle)), new bbh(this, nameof(SaveShdwObliqueAngle)) });
            this.usc().lro("ShdwScaleFactor", new bbh[] { new bbh(this, nameof(LoadShdwScaleFactor)), new bbh(this, nameof(SaveShdwScaleFactor)) });
        }
        #endregion

        #region Overrides
        protected override void ReadAttributes()
        {
            // Del is read with its current value also handed to sgb, exactly as in the PageLayout
            // mapper.
            this.m_PageProps.Del = usa().sgb("Del", this.m_PageProps.Del);
        }
        protected override void SaveAttributes()
        {
            usb().uuh("Del", this.m_PageProps.Del);
        }
        #endregion

        #region Load Methods
        public void LoadPageWidth()
        {
            this.esa(this.m_PageProps.PageWidth);
        }
        public void LoadPageHeight()
        {
            this.esa(this.m_PageProps.PageHeight);
        }
        public void LoadShdwOffsetX()
        {
            this.esa(this.m_PageProps.ShdwOffsetX);
        }
        public void LoadShdwOffsetY()
        {
            this.esa(this.m_PageProps.ShdwOffsetY);
        }
        public void LoadPageScale()
        {
            this.esa(this.m_PageProps.PageScale);
        }
        public void LoadDrawingScale()
        {
            this.esa(this.m_PageProps.DrawingScale);
        }
        public void LoadDrawingSizeType()
        {
            // esa works on the Ufe member first, and then usa().sgi() is cast to
            // DrawingSizeTypeValue. An integer such as 7 is stored as (DrawingSizeTypeValue)7 even
            // if the enum defines no such member.
            this.esa(this.m_PageProps.DrawingSizeType.Ufe);
            this.m_PageProps.DrawingSizeType.Value = (DrawingSizeTypeValue)usa().sgi();
        }
        public void LoadDrawingScaleType()
        {
            this.esa(this.m_PageProps.DrawingScaleType.Ufe);
            this.m_PageProps.DrawingScaleType.Value = (DrawingScaleTypeValue)usa().sgi();
        }
        public void LoadInhibitSnap()
        {
            this.esa(this.m_PageProps.InhibitSnap);
        }
        public void LoadUIVisibility()
        {
            // UIVisibility follows the same order: esa on Ufe, then the integer cast.
            this.esa(this.m_PageProps.UIVisibility.Ufe);
            this.m_PageProps.UIVisibility.Value = (UIVisibilityValue)usa().sgi();
        }
        public void LoadShdwType()
        {
            this.esa(this.m_PageProps.ShdwType.Ufe);
            this.m_PageProps.ShdwType.Value = (ShdwTypeValue)usa().sgi();
        }
        public void LoadShdwObliqueAngle()
        {
            this.esa(this.m_PageProps.ShdwObliqueAngle);
        }
        public void LoadShdwScaleFactor()
        {
            this.esa(this.m_PageProps.ShdwScaleFactor);
        }
        #endregion
        #region Save Methods
        /// <summary>
        /// Plain-cell saves pass the caller's element name and the member to esa.
        /// </summary>
        public void SavePageWidth(string element)
        {
            this.esa(element, this.m_PageProps.PageWidth);
        }
        public void SavePageHeight(string element)
        {
            this.esa(element, this.m_PageProps.PageHeight);
        }
        public void SaveShdwOffsetX(string element)
        {
            this.esa(element, this.m_PageProps.ShdwOffsetX);
        }
        public void SaveShdwOffsetY(string element)
        {
            this.esa(element, this.m_PageProps.ShdwOffsetY);
        }
        public void SavePageScale(string element)
        {
            this.esa(element, this.m_PageProps.PageScale);
        }
        public void SaveDrawingScale(string element)
        {
            this.esa(element, this.m_PageProps.DrawingScale);
        }
        public void SaveDrawingSizeType(string element)
        {
            // Writes the Ufe member with Value cast to int, the reverse of LoadDrawingSizeType, so
            // a stored (DrawingSizeTypeValue)7 goes out as 7.
            this.esa(element, this.m_PageProps.DrawingSizeType.Ufe, (int)this.m_PageProps.DrawingSizeType.Value);
        }
        public void SaveDrawingScaleType(string element)
        {
            this.esa(element, this.m_PageProps.DrawingScaleType.Ufe, (int)this.m_PageProps.DrawingScaleType.Value);
        }
        public void SaveInhibitSnap(string element)
        {
            this.esa(element, this.m_PageProps.InhibitSnap);
        }
        public void SaveUIVisibility(string element)
        {
            this.esa(element, this.m_PageProps.UIVisibility.Ufe, (int)this.m_PageProps.UIVisibility.Value);
        }
        public void SaveShdwType(string element)
        {
            // ShdwType saves in the enum form to match LoadShdwType; the oblique angle and scale
            // factor after it are plain cells.
            this.esa(element, this.m_PageProps.ShdwType.Ufe, (int)this.m_PageProps.ShdwType.Value);
        }
        public void SaveShdwObliqueAngle(string element)
        {
            this.esa(element, this.m_PageProps.ShdwObliqueAngle);
        }
        public void SaveShdwScaleFactor(string element)
        {
            this.esa(element, this.m_PageProps.ShdwScaleFactor);
        }
        #endregion

    }
}
