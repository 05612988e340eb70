/*
 * Maps the begin and end points of a one-dimensional shape transform to XML. The Del attribute
 * goes through ReadAttributes and SaveAttributes. BeginX, BeginY, EndX and EndY are each handed to
 * the base class's LoadVertex and SaveVertex. FillKeyFunc registers each of the four element keys
 * with its plain name and its 15 variant, and every read and write acts on the XForm1D held in
 * m_XForm1D.
 */
using Aspose.Diagram.XDD;

namespace Aspose.Diagram
{
    internal class XForm1DMapperXML : XFormMapperBaseXML
    {
        private XForm1D m_XForm1D;

        public XForm1DMapperXML(XForm1D xForm1D, ASW xmlHelper) : base(xForm1D.GetURef(), xmlHelper)
        {
            this.m_XForm1D = xForm1D;
        }

        protected override void FillKeyFunc()
        {
            #region XDD 15.0
            this.GetFuncsMap().SetFuncListForKey(Names.EL_BEGINX, new FuncPair[] { new FuncPair(this, Names.EL_BEGINX), new FuncPair(this, Names.EL_BEGINX15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_BEGINY, new FuncPair[] { new FuncPair(this, Names.EL_BEGINY), new FuncPair(this, Names.EL_BEGINY15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_ENDX, new FuncPair[] { new FuncPair(this, Names.EL_ENDX), new FuncPair(this, Names.EL_ENDX15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_ENDY, new FuncPair[] { new FuncPair(this, Names.EL_ENDY), new FuncPair(this, Names.EL_ENDY15) });
            #endregion
        }

        protected override void ReadAttributes()
        {
            // Del is read with its current value as the fallback, so a missing attribute leaves it
            // unchanged.
            this.m_XForm1D.Del = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_DEL, this.m_XForm1D.Del);
        }

        protected override void SaveAttributes()
        {
            this.GetXMLUtil().AddAttribute(Names.ATTRI_DEL, this.m_XForm1D.Del);
        }

        /// <summary>
        /// The property is not reassigned here. LoadVertex receives the object BeginX already
        /// holds.
        /// </summary>
        public void LoadBeginX()
        {
            base.LoadVertex(this.m_XForm1D.BeginX);
        }

        public void LoadBeginY()
        {
            base.LoadVertex(this.m_XForm1D.BeginY);
        }

        public void LoadEndX()
        {
            base.LoadVertex(this.m_XForm1D.EndX);
        }

        public void LoadEndY()
        {
            base.LoadVertex(this.m_XForm1D.EndY);
        }

        /// <summary>
        /// The element name comes from the caller, so the same method writes either of the names
        /// registered for the key.
        /// </summary>
        public void SaveBeginX(string element)
        {
            base.SaveVertex(element, this.m_XForm1D.BeginX);
        }

        public void SaveBeginY(string element)
        {
            base.SaveVertex(element, this.m_XForm1D.BeginY);
        }

        public void SaveEndX(string element)
        {
            base.SaveVertex(element, this.m_XForm1D.EndX);
        }

        public void SaveEndY(string element)
        {
            base.SaveVertex(element, this.m_XForm1D.EndY);
        }
    }
}
