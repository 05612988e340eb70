namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Composite node.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixGroup : GarmenixCompositeNode
    {
        private object mTag;

        /// <summary>
        /// Initialize a new instance of the GarmenixGroup class.
        /// </summary>
        public GarmenixGroup()
            : base()
        {
        }

        /// <summary>
        /// Accepts provided visitor object.
        /// </summary>
        /// <param name="visitor">Visitor oblect.</param>
        public override void Accept(lfo visitor)
        {
            // Children are visited and the end call is made only when the start visit returns
            // true, so a visitor can skip a whole group.
            if (visitor.xtk(this))
            {
                base.Accept(visitor);
                visitor.__naf0b093a18da3f7f86725343(this);
            }
        }

        public object GetTag()
        {
            return mTag;
        }
        public void SetTag(object m)
        {
            mTag = m;
        }
    }
}
