using System.ComponentModel;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Base node.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal abstract class GarmenixNode
    {
        #region Properties

        /// <summary>
        /// Empty string by default, never null unless set that way.
        /// </summary>
        private string mId = string.Empty;
        public string GetId()
        {
            return mId;
        }
        public void SetId(string m)
        {
            mId = m;
        }

        private GarmenixNode mParent;

        public GarmenixNode GetParent()
        {
            return mParent;
        }
        public void SetParent(GarmenixNode m)
        {
            mParent = m;
        }
        #endregion

        /// <summary>
        /// Accepts provided visitor object.
        /// </summary>
        [fzz(true)]
        public abstract void Accept(lfo visitor);

        private vum mInfo;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the GarmenixNode class.
        /// </summary>
        protected GarmenixNode()
        {
            // Each node gets its own info object, created with a back-reference to the node.
            mInfo = new vum(this);
        }

        #endregion

        /// <summary>
        /// Gets info.
        /// </summary>
        public vum GetInfo()
        {
            return mInfo;
        }
    }
}
