/*
 * Holds a text colour, depth and style value, together with a root style context and a layout box
 * built from it. The constructor creates a RootStyleContext named by GetStyleName and chained to
 * the given prototype, then builds the LayoutBox from that context.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Diagram
{
    internal sealed class StyleHolder2
    {
        #region variables

        private StyleValue styleValue;
        private ParentContext rootStyle;
        private LayoutBox formatInfo;

        #endregion

        private System.Drawing.Color textColor;
        private int depth;

        #region constructors

        public StyleHolder2(ParentContext prototyper)
        {
            rootStyle = new RootStyleContext(this, prototyper);
            // Must come after rootStyle is assigned, since GetRootStyle returns that field.
            formatInfo = new LayoutBox(GetRootStyle());
        }

        #endregion

        #region properties

        public LayoutBox GetFormatInfo()
        {
            return formatInfo;
        }

        public System.Drawing.Color GetTextColor()
        {
            return textColor;
        }

        public void SetTextColor(System.Drawing.Color value)
        {
            textColor = value;
        }

        public Aspose.Diagram.StyleValue GetStyleValue()
        {
            return styleValue;
        }

        public void SetStyleValue(StyleValue value)
        {
            styleValue = value;
        }

        public int GetDepth()
        {
            return depth;
        }

        public void SetDepth(int value)
        {
            depth = value;
        }

        #endregion

        #region methods

        /// <summary>
        /// Always false for this holder.
        /// </summary>
        internal bool IsInherited()
        {
            return false;
        }

        internal ParentContext GetRootStyle()
        {
            return rootStyle;
        }

        /// <summary>
        /// The name is a fixed string, so every root context created here gets the same name.
        /// </summary>
        internal string GetStyleName()
        {
            return StringTable.GetString2(-231446104);
        }

        #endregion

        #region nested types

        /// <summary>
        /// Root context that keeps a reference to its holder and takes its name from the holder's
        /// GetStyleName.
        /// </summary>
        internal sealed class RootStyleContext : ParentContext
        {
            private StyleHolder2 owner;

            internal RootStyleContext(StyleHolder2 parent, ParentContext prototyper)
                : base(parent.GetStyleName(), prototyper)
            {
                owner = parent;
            }

            /// <summary>
            /// Builds the same root context with no prototype.
            /// </summary>
            internal RootStyleContext(StyleHolder2 parent)
                : this(parent, null)
            {
            }

        }

        #endregion
    }
}
