/*
 * Maps a two-dimensional shape transform to XML: position, size, local pin, angle, flips and
 * resize mode. The Del attribute goes through ReadAttributes and SaveAttributes. Each transform
 * element is handed to the base class's LoadVertex and SaveVertex, acting on the XForm held in
 * m_xForm. FillKeyFunc registers each of the ten element keys with its plain name and its 15
 * variant. ResizeMode is the only element that also carries a separate enum value next to the part
 * passed to the base.
 */
using Aspose.Diagram.XDD;

namespace Aspose.Diagram
{
    internal class XFormMapperXML : XFormMapperBaseXML
    {
        /// <summary>
        /// The transform being read into or written from; each Load and Save method passes one of
        /// its members to the base class.
        /// </summary>
        private XForm m_xForm;

        public XFormMapperXML(XForm xForm, ASW xmlHelper) : base(xForm.GetURef(), xmlHelper)
        {
            this.m_xForm = xForm;
        }

        protected override void FillKeyFunc()
        {
            #region XDD 15.0
            // Each key lists two FuncPair entries, one for the plain element name and one for its
            // 15 variant.
            this.GetFuncsMap().SetFuncListForKey(Names.EL_PINX, new FuncPair[] { new FuncPair(this, Names.EL_PINX), new FuncPair(this, Names.EL_PINX15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_PINY, new FuncPair[] { new FuncPair(this, Names.EL_PINY), new FuncPair(this, Names.EL_PINY15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_WIDTH, new FuncPair[] { new FuncPair(this, Names.EL_WIDTH), new FuncPair(this, Names.EL_WIDTH15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_HEIGHT, new FuncPair[] { new FuncPair(this, Names.EL_HEIGHT), new FuncPair(this, Names.EL_HEIGHT15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_LOCPINX, new FuncPair[] { new FuncPair(this, Names.EL_LOCPINX), new FuncPair(this, Names.EL_LOCPINX15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_LOCPINY, new FuncPair[] { new FuncPair(this, Names.EL_LOCPINY), new FuncPair(this, Names.EL_LOCPINY15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_ANGLE, new FuncPair[] { new FuncPair(this, Names.EL_ANGLE), new FuncPair(this, Names.EL_ANGLE15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_FLIPX, new FuncPair[] { new FuncPair(this, Names.EL_FLIPX), new FuncPair(this, Names.EL_FLIPX15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_FLIPY, new FuncPair[] { new FuncPair(this, Names.EL_FLIPY), new FuncPair(this, Names.EL_FLIPY15) });
            this.GetFuncsMap().SetFuncListForKey(Names.EL_RESIZEMODE, new FuncPair[] { new FuncPair(this, Names.EL_RESIZEMODE), new FuncPair(this, Names.EL_RESIZEMODE15) });
            #endregion
        }

        protected override void ReadAttributes()
        {
            // Del is read with its current value as the fallback, so an absent attribute keeps
            // what the transform already had.
            this.m_xForm.Del = this.GetXMLHelper().GetAttributeValue(Names.ATTRI_DEL, this.m_xForm.Del);
        }

        protected override void SaveAttributes()
        {
            this.GetXMLUtil().AddAttribute(Names.ATTRI_DEL, this.m_xForm.Del);
        }

        /// <summary>
        /// The Load methods do not replace the transform's members. Each one passes the object the
        /// property already holds to LoadVertex.
        /// </summary>
        public void LoadPinX()
        {
            base.LoadVertex(this.m_xForm.PinX);
        }

        public void LoadPinY()
        {
            base.LoadVertex(this.m_xForm.PinY);
        }

        public void LoadWidth()
        {
            base.LoadVertex(this.m_xForm.Width);
        }

        public void LoadHeight()
        {
            base.LoadVertex(this.m_xForm.Height);
        }

        public void LoadLocPinX()
        {
            base.LoadVertex(this.m_xForm.LocPinX);
        }

        public void LoadLocPinY()
        {
            base.LoadVertex(this.m_xForm.LocPinY);
        }

        public void LoadAngle()
        {
            base.LoadVertex(this.m_xForm.Angle);
        }

        public void LoadFlipX()
        {
            base.LoadVertex(this.m_xForm.FlipX);
        }

        public void LoadFlipY()
        {
            base.LoadVertex(this.m_xForm.FlipY);
        }

        public void LoadResizeMode()
        {
            // ResizeMode is read in two steps. LoadVertex fills its Ufe part, then the element's
            // integer value is cast to ResizeModeValue and stored in Value.
            base.LoadVertex(this.m_xForm.ResizeMode.Ufe);
            this.m_xForm.ResizeMode.Value = (ResizeModeValue)this.GetXMLHelper().GetElementValueInt();
        }

        public void SavePinX(string element)
        {
            // The element name comes from the caller, so one method writes under either of the
            // names registered for the key.
            base.SaveVertex(element, this.m_xForm.PinX);
        }

        public void SavePinY(string element)
        {
            base.SaveVertex(element, this.m_xForm.PinY);
        }

        public void SaveWidth(string element)
        {
            base.SaveVertex(element, this.m_xForm.Width);
        }

        public void SaveHeight(string element)
        {
            base.SaveVertex(element, this.m_xForm.Height);
        }

        public void SaveLocPinX(string element)
        {
            base.SaveVertex(element, this.m_xForm.LocPinX);
        }

        public void SaveLocPinY(string element)
        {
            base.SaveVertex(element, this.m_xForm.LocPinY);
        }

        public void SaveAngle(string element)
        {
            base.SaveVertex(element, this.m_xForm.Angle);
        }

        public void SaveFlipX(string element)
        {
            base.SaveVertex(element, this.m_xForm.FlipX);
        }

        public void SaveFlipY(string element)
        {
            base.SaveVertex(element, this.m_xForm.FlipY);
        }

        public void SaveResizeMode(string element)
        {
            // Alongside the element name and the Ufe part, the resize mode enum is passed as an
            // int. This mirrors the integer read in LoadResizeMode.
            base.SaveVertex(element, this.m_xForm.ResizeMode.Ufe, (int)this.m_xForm.ResizeMode.Value);
        }
    }
}
