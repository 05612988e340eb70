/*
 * Places an XForm on a page as a graphic element, drawn by the single Do operator passed in, with
 * a transform made by concatenating the graphic state's matrix with the XForm's own matrix.
 * Instances come only from the nested builder: its constructor creates the placement, then
 * SetParent, WithElements and WithOperators fill it, and Build swaps any null elements or deferred
 * operators for empty ones. The child elements and the deferred operators are kept apart from the
 * Do operator, which is the only operator held by the base element.
 */
namespace DraneZo.Vector
{
    using System.Collections.Generic;
    
    public sealed class XFormPlacement : GraphicElement
    {
        private GraphicElementCollection _elements;
        private readonly XForm _xForm;
        private List<Operator> _deferredOperators;

        private XFormPlacement(XForm xForm, Operators.Do doOperator, GraphicState graphicState, OperatorCollection _clipPathContent, Page page)
            : base(new List<Operator> { doOperator }, graphicState, _clipPathContent, page)
        {
            _xForm = xForm;
            // _xForm must be assigned first, because the XForm property reads it; without an XForm
            // matrix the placement uses the graphic state's matrix alone.
            _matrix = XForm.Matrix != null
                ? graphicState.Matrix.ConcatenateMatrix(XForm.Matrix)
                : graphicState.Matrix;
        }
        
        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, Operators.Do doOperator, GraphicState graphicState, OperatorCollection _clipPathContent, Page page)
        {
            return new XFormPlacementBuilder(xForm, doOperator, graphicState, _clipPathContent, page);
        }

        public string Name => GetDoOperator().Name;

        public XForm XForm => _xForm;

        public GraphicElementCollection Elements => _elements;

        internal void SetElements(GraphicElementCollection elements)
        {
            _elements = elements;
        }

        internal List<Operator> GetOperators()
        {
            return _deferredOperators;
        }

        private void SetDeferredOperators(List<Operator> deferredOperators)
        {
            _deferredOperators = deferredOperators;
        }
        
        internal Operators.Do GetDoOperator()
        {
            // The base operator list was built in the constructor with the Do operator as its only
            // item, so index 0 is always that item; the as-cast gives null if it is not a Do.
            return _operators[0] as Operators.Do;
        }

        /// <summary>
        /// The XForm's bounding box in its own space, mapped through the placement matrix to page
        /// coordinates.
        /// </summary>
        public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

        public override Point Position
        {
            set
            {
                base.Position = value;
                // Recomputed after the base setter has run and from the current graphic state, so
                // that Rectangle follows the new position.
                _matrix = XForm.Matrix != null
                    ? this.GraphicState().Matrix.ConcatenateMatrix(XForm.Matrix)
                    : this.GraphicState().Matrix;
            }
        }

        internal override GraphicElement CloneWithParent(XFormPlacement _parent)
        {
            // The clone gets the same elements collection by reference, not copies, and its
            // deferred operators are not set.
            XFormPlacement item = new XFormPlacement(XForm, this.GetDoOperator(), _graphicState, _currentContent, _page) { Parent = _parent };
            item.SetElements(_elements);
            return item;
        }

        public override void AddOnPage(Page destination)
        {
            List<Operator> operators = new List<Operator>();
            // Only the Do operator is copied to the destination; the child elements are not added
            // one by one.
            Operator doOperator = ContentWriter.CopyOperator(destination, GetDoOperator(), _graphicState, null);
            operators.Add(doOperator);

            ContentWriter.AddContent(destination, _graphicState, Parent, operators);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The starting point is the lower-left corner of the XForm's bounding box, before any
            // transform.
            x = XForm.BBox.LLX;
            y = XForm.BBox.LLY;
        }
        
        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement _placement;

            internal XFormPlacementBuilder(XForm xForm, Operators.Do doOperator, GraphicState graphicState, OperatorCollection _clipPathContent, Page page)
            {
                _placement = new XFormPlacement(xForm, doOperator, graphicState, _clipPathContent, page);
            }

            internal XFormPlacementBuilder SetParent(XFormPlacement parent)
            {
                _placement.Parent = parent;
                return this;
            }

            internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool copy)
            {
                // With copy set, each child is cloned with this placement as its new parent;
                // otherwise the caller's collection is shared.
                if (copy)
                    _placement.SetElements(CopyElements(elements, _placement));
                else
                    _placement.SetElements(elements);
                return this;
            }

            internal XFormPlacementBuilder WithOperators(List<Operator> operators)
            {
                _placement.SetDeferredOperators(operators);
                return this;
            }

            internal XFormPlacement Build()
            {
                // Null is replaced with empty collections here, so a built placement never returns
                // null from Elements or GetOperators.
                if (_placement.Elements == null)
                    _placement.SetElements(new GraphicElementCollection());
                if (_placement.GetOperators() == null)
                    _placement.SetDeferredOperators(new List<Operator>());
                return _placement;
            }

            private static GraphicElementCollection CopyElements(GraphicElementCollection elements, XFormPlacement parent)
            {
                // A null source stays null, and Build then puts an empty collection in its place.
                if (elements == null)
                    return null;

                List<GraphicElement> srcElements = elements.GetElements();
                List<GraphicElement> resultElements = new List<GraphicElement>(srcElements.Count);

                for (int i = 0; i < srcElements.Count; ++i)
                {
                    resultElements.Add(srcElements[i].CloneWithParent(parent));
                }

                return new GraphicElementCollection(resultElements);
            }
        }
    }
}
