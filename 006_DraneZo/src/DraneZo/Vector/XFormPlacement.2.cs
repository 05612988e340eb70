/*
 * Places a form XObject on a page through a single Do operator. It combines the current graphic
 * state matrix with the form's own matrix to report where the form's bounding box lands. Instances
 * are made only through the nested PlacementBuilder: Create returns a builder, the With... calls
 * set parent, nested elements and operators, and Build fills any unset collection with an empty
 * one before returning the placement. CloneWithParent and AddOnPage reuse the same Do operator and
 * graphic state to copy or re-emit the placement.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Nested graphic elements of the form. Build replaces null with an empty collection, and
        /// CloneWithParent shares this same collection with the clone.
        /// </summary>
        private GraphicElementCollection _elements;
        private readonly XForm _xForm;
        /// <summary>
        /// Kept apart from the base operator list, which holds only the Do operator. It stays null
        /// until WithOperators or Build sets it.
        /// </summary>
        private List<Operator> _placementOperators;

        /// <summary>
        /// The base receives a one-element list holding the Do operator, which is why GetDoOperator
        /// reads index 0.
        /// </summary>
        private XFormPlacement(XForm xForm, DraneZo.Operators.Do doOperator, GraphicState graphicState,
                               OperatorCollection currentContent, Page page)
            : base(new List<Operator> { doOperator }, graphicState, currentContent, page)
        {
            // This must run before the next line, because the XForm property it uses reads this
            // field.
            _xForm = xForm;

            // The cached matrix is the graphic state matrix multiplied by the form matrix when the
            // form has one, and otherwise the graphic state matrix alone.
            _matrix = XForm.Matrix != null ? graphicState.Matrix.Multiply(XForm.Matrix) : graphicState.Matrix;
        }

        /// <summary>
        /// Returns a builder rather than a placement. Callers chain the With... methods and finish
        /// with Build.
        /// </summary>
        internal static PlacementBuilder Create(XForm xForm, DraneZo.Operators.Do doOperator,
                                                GraphicState currentGraphicState, OperatorCollection currentContent, Page page)
        {
            return new PlacementBuilder(xForm, doOperator, currentGraphicState, currentContent, page);
        }

        public string Name
        {
            get
            {
                // The name comes from the Do operator, not from the form object.
                var doOperator = GetDoOperator();
                return doOperator.Name;
            }
        }

        public XForm XForm
        {
            get { return _xForm; }
        }

        public GraphicElementCollection Elements
        {
            get { return _elements; }
        }

        internal void SetElements(GraphicElementCollection value)
        {
            _elements = value;
        }

        internal List<Operator> GetOperators()
        {
            return _placementOperators;
        }

        private void SetOperators(List<Operator> value)
        {
            _placementOperators = value;
        }

        internal DraneZo.Operators.Do GetDoOperator()
        {
            // The as-cast yields null if index 0 is not a Do, but both construction paths put the
            // Do operator there.
            return this._operators[0] as DraneZo.Operators.Do;
        }

        public override Rectangle Rectangle
        {
            // The form's bounding box is mapped through the cached placement matrix.
            get { return _matrix.Transform(XForm.BBox); }
        }

        public override Point Position
        {
            set
            {
                base.Position = value;

                // Rebuilds the matrix the same way as the constructor, reading the graphic state
                // only after the base setter has run.
                _matrix = XForm.Matrix != null
                              ? GraphicStateInternal.Matrix.Multiply(XForm.Matrix)
                              : GraphicStateInternal.Matrix;
            }
        }

        internal override GraphicElement CloneWithParent(XFormPlacement parent)
        {
            // The clone shares the form, Do operator, graphic state, content and page. Placement
            // operators are not copied, so the clone's GetOperators returns null.
            var xFormPlacement = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page) { Parent = parent };
            xFormPlacement.SetElements(_elements);

            return xFormPlacement;
        }

        public override void AddOnPage(Page destination)
        {
            var operators = new List<Operator>();
            // The Do operator is resolved against the destination page before it is wrapped with
            // this placement's graphic state and parent.
            var doOperator = PageContentWriter.ResolveXObjectOperator(destination, GetDoOperator(), _graphicState, null);
            operators.Add(doOperator);
            PageContentWriter.WrapWithGraphicState(destination, _graphicState, Parent, operators);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The initial point is the lower-left corner of the form's bounding box, taken
            // untransformed.
            x = XForm.BBox.LowerLeftX;
            y = XForm.BBox.LowerLeftY;
        }

        /// <summary>
        /// Builds one placement instance and mutates it with each call, so every With... call and
        /// Build work on that same object.
        /// </summary>
        internal sealed class PlacementBuilder
        {
            private readonly XFormPlacement _xFormPlacement;

            internal PlacementBuilder(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection currentContent,
                                      Page page)
            {
                _xFormPlacement = new XFormPlacement(xForm, doOperator, graphicState, currentContent, page);
            }

            internal XFormPlacement.PlacementBuilder WithParent(XFormPlacement parent)
            {
                _xFormPlacement.Parent = parent;

                return this;
            }

            internal XFormPlacement.PlacementBuilder WithElements(GraphicElementCollection value, bool cloneInnerGraphicElements)
            {
                // When cloning is requested, each inner element is cloned with the new placement
                // as its parent. Otherwise the caller's collection is shared as is.
                if (cloneInnerGraphicElements)
                {
                    _xFormPlacement.SetElements(CloneGraphicElements(value, _xFormPlacement));
                    return this;
                }
                else
                {
                    _xFormPlacement.SetElements(value);
                }

                return this;
            }

            internal XFormPlacement.PlacementBuilder WithOperators(List<Operator> value)
            {
                _xFormPlacement.SetOperators(value);

                return this;
            }

            internal XFormPlacement Build()
            {
                // After Build, neither Elements nor GetOperators returns null.
                if (_xFormPlacement.Elements == null)
                {
                    _xFormPlacement.SetElements(new GraphicElementCollection());
                }
                if (_xFormPlacement.GetOperators() == null)
                {
                    _xFormPlacement.SetOperators(new List<Operator>());
                }

                return _xFormPlacement;
            }

            private static GraphicElementCollection CloneGraphicElements(GraphicElementCollection graphicElements, XFormPlacement parent)
            {
                // A null input stays null, and Build then turns it into an empty collection.
                if (graphicElements == null)
                {
                    return null;
                }
                var innerElements = graphicElements.GetElementsInternal();
                var clonedInnerElements = new List<GraphicElement>(innerElements.Count);
                for (int i = 0; i < innerElements.Count; i++)
                {
                    clonedInnerElements.Add(innerElements[i].CloneWithParent(parent));
                }
                return new GraphicElementCollection(clonedInnerElements);
            }
        }
    }
}
