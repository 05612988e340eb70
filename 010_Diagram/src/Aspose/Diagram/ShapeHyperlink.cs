/*
 * Describes a clickable rectangle on a shape that either points at an address or jumps to a
 * numbered target; visitors reach it through Apply. Only the new-window flag can change after
 * construction.
 */
namespace Aspose.Diagram
{
    using System.Drawing;

    internal sealed class ShapeHyperlink : GeometrySegment
    {
        private readonly RectangleF bounds;
        private readonly bool isInternal;
        private readonly string address;
        private readonly LinkKind kind;
        private readonly LinkTarget target;
        private readonly int targetIndex;
        private bool newWindow;
        private bool isLocked;
        private bool isEmbedded;

        /// <summary>
        /// An address that PathUtility reports as starting with a separator counts as internal and
        /// loses its first character. Kind stays External with Target None and index -1, so
        /// IsInternal follows the address while Kind follows which constructor ran.
        /// </summary>
        public ShapeHyperlink(RectangleF bounds, string address, Hyperlink hyperlink)
        {
            this.bounds = bounds;
            if (PathUtility.StartsWithSeparator(address))
            {
                this.isInternal = true;
                this.address = address.Substring(1);
            }
            else
            {
                this.isInternal = false;
                this.address = address;
            }
            this.kind = LinkKind.External;
            this.target = LinkTarget.None;
            this.targetIndex = -1;
            if (hyperlink != null)
            {
                // Only an explicit True turns on the new window; a null hyperlink leaves it false.
                this.SetNewWindow(hyperlink.NewWindow.Value == BOOL.True);
            }
        }

        /// <summary>
        /// Jump to a target by kind and index; the address is empty and newWindow stays false.
        /// </summary>
        public ShapeHyperlink(RectangleF bounds, LinkTarget target, int targetIndex)
        {
            this.kind = LinkKind.Internal;
            this.target = target;
            this.bounds = bounds;
            this.isInternal = true;
            this.targetIndex = targetIndex;
            this.address = string.Empty;
        }

        public override void Apply(NodeVisitor visitor)
        {
            visitor.Visit(this);
        }

        public RectangleF Bounds()
        {
            return this.bounds;
        }

        public bool IsInternal()
        {
            return this.isInternal;
        }
        public string Address()
        {
            return this.address;
        }

        public LinkKind Kind()
        {
            return this.kind;
        }

        public LinkTarget Target()
        {
            return this.target;
        }

        public int TargetIndex()
        {
            return this.targetIndex;
        }

        public bool NewWindow()
        {
            return this.newWindow;
        }

        public void SetNewWindow(bool value)
        {
            this.newWindow = value;
        }

        public bool IsLocked()
        {
            return this.isLocked;
        }

        public bool IsEmbedded()
        {
            return this.isEmbedded;
        }
    }
}
