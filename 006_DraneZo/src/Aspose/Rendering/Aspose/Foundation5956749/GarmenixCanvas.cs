namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// A canvas for nonpage rendering.
    /// </summary>
    [System.Serializable]
    internal class GarmenixCanvas : GarmenixCompositeNode, dtp
    {
        #region dtp Members

        /// <summary>
        /// These three members carry the dtp state for the canvas; all may stay null.
        /// </summary>
        private gpg mRenderTransform;

        /// <summary>
        /// Transformation between node and page system.
        /// </summary>
        public gpg GetRenderTransform()
        {
            return mRenderTransform;
        }
        public void SetRenderTransform(gpg value)
        {
            mRenderTransform = value;
        }

        private GarmenixPath mClip;

        /// <summary>
        /// Optional clip path.
        /// </summary>
        public GarmenixPath GetClip()
        {
            return mClip;
        }
        public void SetClip(GarmenixPath value)
        {
            mClip = value;
        }

        private idh mHyperlink;

        /// <summary>
        /// Hyperlink anchor if presented.
        /// </summary>
        public idh GetHyperlink()
        {
            return mHyperlink;
        }
        public void SetHyperlink(idh value)
        {
            mHyperlink = value;
        }

        #endregion

        /// <summary>
        /// Initialize a new instance of the GarmenixCanvas class.
        /// </summary>
        public GarmenixCanvas()
        {
        }

        /// <summary>
        /// Accepts provided visitor object.
        /// </summary>
        /// <param name="visitor">Visitor oblect.</param>
        public override void Accept(lfo visitor)
        {
            // The canvas is reported before and after its children, letting a visitor set up state
            // such as clipping or transform and undo it afterwards.
            visitor.xtk(this);
            base.Accept(visitor);
            visitor.xtl(this);
        }

        /// <summary>
        /// Shallow clone of this GarmenixCanvas object.
        /// </summary>
        public GarmenixCanvas ShallowClone()
        {
            // Children list, clip, transform and hyperlink are shared with the original rather
            // than copied; changes to children affect both.
            return MemberwiseClone() as GarmenixCanvas;
        }
    }
}
