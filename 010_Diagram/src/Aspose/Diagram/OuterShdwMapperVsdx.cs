/*
 * Fills an OuterShdw object from the XML element that the shared XmlHelper reads. ReadAttributes
 * parses the offsets, the blur and the rotation flag from attributes. The registered SchemeClr,
 * Alpha and srgbClr handlers fill colour and transparency from child elements. The colour comes
 * either through a nested SchemeColorMapperVsdx or from a hex value that is turned into a
 * System.Drawing colour.
 */
using System;
using System.Globalization;
using com.aspose.visio.system.xmldom;

namespace Aspose.Diagram
{
    using global::Aspose.Diagram;
    using com.aspose.visio.system;

    internal class OuterShdwMapperVsdx : XmlMapper
    {
        #region Fields
        OuterShdw m_OuterShdw; 

        #endregion

        #region Constructor

        public OuterShdwMapperVsdx(OuterShdw outerShdw, XmlHelper xmlHelper)
            : base(outerShdw.MyElement, xmlHelper)
        {
            this.m_OuterShdw = outerShdw;
            this.FillKeyFunc();
        } 

        #endregion

        #region Properties
        #endregion

        #region Methods

        protected override void ReadAttributes()
        {
            // Each numeric attribute is parsed only when it is non-empty, so an absent or empty
            // attribute leaves the field as it was.
            string offsetXString = this.GetXmlHelper().GetAttribute(OleXmlTags.OffsetX, string.Empty);
            if (offsetXString != null && offsetXString.Length > 0)
            {
                // Double.Parse uses the invariant culture, so the result does not depend on the
                // thread's number format.
                this.m_OuterShdw.OffsetX = Double.Parse(offsetXString, CultureInfo.InvariantCulture);
            }

            string offsetYString = this.GetXmlHelper().GetAttribute(OleXmlTags.OffsetY, string.Empty);
            if (offsetYString != null && offsetYString.Length > 0)
            {
                this.m_OuterShdw.OffsetY  = Double.Parse(offsetYString, CultureInfo.InvariantCulture);
            }

            string blurString = this.GetXmlHelper().GetAttribute(OleXmlTags.Blur, string.Empty);
            if (blurString != null && blurString.Length > 0)
            {
                this.m_OuterShdw.Blur = Double.Parse(blurString, CultureInfo.InvariantCulture);
            }

            // Boolean.Parse accepts only True or False, in any letter case, and throws on anything
            // else. Worked cases with the val rule below: ShapeRotatesWith true with no val stays
            // true; ShapeRotatesWith true with val 0 becomes false; with neither attribute the
            // result is true.
            string shapeRotatesWithString = this.GetXmlHelper().GetAttribute(OleXmlTags.ShapeRotatesWith, string.Empty);
            if (shapeRotatesWithString != null && shapeRotatesWithString.Length > 0)
            {
                this.m_OuterShdw.ShapeRotatesWith = Boolean.Parse(shapeRotatesWithString);
            }

            // The val attribute, when present, is applied after ShapeRotatesWith was parsed, so it
            // decides the final value.
            string val = this.GetXmlHelper().GetAttribute(OleXmlTags.val, string.Empty);
            // Any val other than exactly "0" makes ShapeRotatesWith true; so does a missing val
            // when no rotation attribute was given.
            if (val.Length > 0 || shapeRotatesWithString == null || shapeRotatesWithString.Length == 0)
                this.m_OuterShdw.ShapeRotatesWith = ((val == "0") ? false : true);
        }

        protected void FillKeyFunc()
        {
            this.GetKeyFunc().Add(VisXmlTags.SchemeClr, new DelegateHandle(this, VisXmlTags.SchemeClr));
            this.GetKeyFunc().Add(VisXmlTags.Alpha, new DelegateHandle(this, VisXmlTags.Alpha));
            this.GetKeyFunc().Add(OleXmlTags.srgbClr, new DelegateHandle(this, OleXmlTags.srgbClr));
        }

        public void LoadSchemeColor()
        {
            // The nested mapper receives the shadow's current Color and reads from the same
            // XmlHelper.
            SchemeColorMapperVsdx mapper = new SchemeColorMapperVsdx(this.m_OuterShdw.Color, this.GetXmlHelper());
            mapper.Load();
        }

        public void LoadSrgbClr()
        {
            string val = this.GetXmlHelper().GetAttribute(OleXmlTags.val, string.Empty);
            if (val.Length > 0)
            {
                // val is prefixed with ModelConstants.SRGB_KEY_H before the call to
                // ColorTranslator.FromHtml, which throws if the combined text is not a colour it
                // recognises. An empty val leaves Color unchanged.
                this.m_OuterShdw.Color = System.Drawing.ColorTranslator.FromHtml(ModelConstants.SRGB_KEY_H + val);
            }
        }

        public void LoadAlpha()
        {
            string val = this.GetXmlHelper().GetAttribute(OleXmlTags.val, string.Empty);
            if (val.Length > 0)
            {
                // This Double.Parse has no culture argument, so it follows the current thread's
                // number format, unlike the invariant parsing in ReadAttributes.
                this.m_OuterShdw.Alpha = Double.Parse(val);
            }
            
        } 
        #endregion
    }
}
