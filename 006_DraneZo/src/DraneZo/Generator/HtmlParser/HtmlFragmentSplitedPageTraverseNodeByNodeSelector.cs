/*
 * Renders HTML nodes onto a detached working page that copies a target page's number and settings,
 * then packages the result into a caller-supplied list of PageFragmentContent entries. BeginPage
 * resets the tracked extent, and BeginElement widens it with each element's bounds.
 * InternalEndDocument copies the page's content operators into the shared OperatorList. EndPage
 * moves those operators into a new fragment, together with the page, its annotations and the
 * extent, and then starts a fresh list.
 */
using Aspose.HTML.DOM;
using DraneZo;
using System.Drawing;
using System.Collections.Generic;
namespace DraneZo.Generator.HtmlParser
{
    internal sealed class HtmlFragmentSplitedPageTraverseNodeByNodeSelector : TraverseNodeNodeSelector<HtmlRenderContext>
    {
        /// <summary>
        /// This is the target page passed to the constructor; ApplyRenderingSize copies its page
        /// settings onto the working page.
        /// </summary>
        private Page originPage;
        private OperatorList _operator;
        private IList<PageFragmentContent> pageFragmentContents;
        /// <summary>
        /// Together with _bodyWidth, this holds the largest right and bottom edges of element
        /// bounds seen since BeginPage. EndPage reports them as the rendered area.
        /// </summary>
        private float _bodyWidth;
        private float _bodyHeight;

        public HtmlFragmentSplitedPageTraverseNodeByNodeSelector(Document document, HtmlRenderContext context)
                : base(document, context)
        {
            _operator = new OperatorList();
        }

        public HtmlFragmentSplitedPageTraverseNodeByNodeSelector(Page targetPage, HtmlRenderContext context, IList<PageFragmentContent> pagesContents)
                : this(targetPage.OwnerDocument, context)
        {
            this.pageFragmentContents = pagesContents;
            // The page is created through the owner document and then deleted from its page
            // collection. It is used detached and takes the target page's number.
            page = targetPage.OwnerDocument.Pages.Add();
            targetPage.OwnerDocument.Pages.Delete(page.Number);
            page.SetNumber(targetPage.Number);
            originPage = targetPage;
        }

        internal DraneZo.Page GetPage()
        {
            return page;
        }


        public OperatorList GetContents()
        {
            return _operator;
        }

        public void SetContents(OperatorList value)
        {
            _operator = value;
        }

        protected override void ApplyRenderingSize(SizeF pageSize)
        {
            Pdf.HtmlFragment.ApplyPageSettings(originPage, page);
        }

        protected override OperatorList GetDocumentOperators()
        {
            return new OperatorList();
        }

        protected override void InternalBeginPage(SizeF pageSize)
        {
            // Nothing to do.
        }

        public override void BeginPage(SizeF pageSize)
        {
            base.BeginPage(pageSize);
            // Resetting here means each fragment's extent reflects only the elements of its own
            // page.
            _bodyWidth = _bodyHeight = 0f;
        }

        protected override void InternalEndDocument()
        {
            // The work below runs only when the current state item is an affine transform.
            // Otherwise, nothing is added to the operator list at document end.
            AffineTransformOperator transformOperator = page.State.GetCurrentItem() as AffineTransformOperator;
            if (transformOperator != null)
            {
                sharedService.GetResources().GetImageInfoDict().CreateBuffer();
                page.Contents.GetOperatorList().Clear();
                List<Pdf.Operator> list = new List<Pdf.Operator>();
                foreach (Pdf.Operator curOp in page.Contents.GetOperatorList())
                {
                    list.Add(curOp);
                }
                page.Contents.Add(graphicsStateOperator);
                pageRenderer.Prepare((BaseTransformOperator)transformOperator);
                pageRenderer.Prepare(page.State);
                pageRenderer.Prepare();
                page.ProcessParagraphs();
                transformOperator.SetCurrentParagraphItemId(-1);
                // This copies the page's processed operators into the shared list that EndPage
                // drains.
                for (int i = 0; i < page.Contents.GetOperatorList().Count; i++)
                {
                    GetContents().Add(page.Contents.GetOperatorList()[i]);
                }
                page.ProcessImages();
            }
        }

        public override bool BeginElement(Node node, RectangleF bounds)
        {
            try
            {
                return base.BeginElement(node, bounds);
            }
            finally
            {
                // Running in finally updates the extent even if the base call throws. For example,
                // an extent of (100, 60) followed by bounds with right 120 and bottom 40 becomes
                // (120, 60).
                bounds = TestNullableBounds(bounds);
                if (bounds.Right > _bodyWidth)
                    _bodyWidth = bounds.Right;
                if (bounds.Bottom > _bodyHeight)
                    _bodyHeight = bounds.Bottom;
            }
        }

        public override void EndPage()
        {
            base.EndPage();
            PageFragmentContent content = new PageFragmentContent();
            foreach (Pdf.Operator op in GetContents())
            {
                content.Operators.Add(op);
            }
            // A fresh list keeps the next page's operators out of this fragment; the fragment
            // already holds its own references.
            SetContents(new OperatorList());
            content.PdfPage = page;
            content.Annotations = page.Annotations;
            // The PointF carries width and height, not a position.
            content.RenderedAreaSize = new PointF(_bodyWidth, _bodyHeight);
            pageFragmentContents.Add(content);
        }

        protected override void InternalBeginDocument()
        {
        }
    }
}
