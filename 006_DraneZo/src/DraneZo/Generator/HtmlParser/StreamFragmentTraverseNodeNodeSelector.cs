/*
 * Traverses a document with an origin document, leaving rendering-size application and page start
 * as no-ops, so all rendering behaviour comes from the base selector.
 */
using Aspose.HTML.DOM;
using DraneZo;
using System.Drawing;

namespace DraneZo.Generator.HtmlParser
{
    internal sealed class StreamFragmentTraverseNodeNodeSelector : TraverseNodeNodeSelector
    {
        public StreamFragmentTraverseNodeNodeSelector(Document document, Document origin) : base(document, origin)
        {
        }

        protected override void ApplyRenderingSize(SizeF pageSize)
        {

        }

        protected override void InternalBeginPage(SizeF pageSize)
        {

        }
    }
}
