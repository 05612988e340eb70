/*
 * Walks a container's children in the ring from first to last without copying them.
 */
namespace Aspose.Cells.Xml
{
    using Aspose.Cells.Internal.Porting;
    using System.Collections;

    internal class XmlNodeEnumerator : IEnumerator
    {
        [CXXRawPointerMember]
        private XmlNode container;
        [CXXRawPointerMember]
        private XmlNode child;
        /// <summary>
        /// True until the first MoveNext, which then starts at FirstChild; Reset sets it again.
        /// </summary>
        private bool first;

        public XmlNodeEnumerator(XmlNode container)
        {
            this.container = container;
            this.first = true;
        }

        public bool MoveNext()
        {
            if (this.first)
            {
                this.first = false;
                this.child = this.container.FirstChild;
                return (this.child != null);
            }
            if (this.child == null)
            {
                return false;
            }
            // Stops at the container's _LastChild instead of following its link, which would lead
            // back to the first child and loop forever.
            if (this.child == this.container._LastChild)
            {
                this.child = null;
            }
            else
            {
                this.child = this.child._NextBrother;
            }
            return (this.child != null);
        }

        public void Reset()
        {
            this.child = null;
            this.first = true;
        }

        public object Current
        {
            get
            {
                // Null before the first MoveNext and after the end.
                return this.child;
            }
        }
    }
}
