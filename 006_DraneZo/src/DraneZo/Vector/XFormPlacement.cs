/*
 * Represents a form XObject drawn on a page by one Do operator, together with the graphic elements
 * found inside that form. Its placement matrix is the graphic state matrix multiplied by the
 * form's own matrix (or the state matrix alone when the form has none). Rectangle maps the form's
 * bounding box through that matrix, and the Position setter rebuilds the matrix. Instances come
 * only from PlacementBuilder, which can set a parent, attach child elements (shared or copied
 * under the new placement) and the form's operators; Build then puts an empty collection or list
 * in place of any that were not set.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    public sealed class XFormPlacement
        : GraphicElement
    {
        private GraphicElementCollection _elements;
        private readonly XForm _xForm;

        private List<Operator> _xFormContent;


        /// <summary>
        /// The base element receives a list holding only the Do operator, so _operators[0] is
        /// always that Do, which GetDoOperator relies on.
        /// </summary>
        private XFormPlacement(XForm xForm, Do doOper, GraphicState currentState, OperatorCollection currentContent, Page page)
            : base(new List<Operator>() { doOper }, currentState, currentContent, page)
        {
            _xForm = xForm;
            var xFormMatrix = this.XForm.Matrix;
            // With no form matrix the state matrix is used unchanged; otherwise the two are
            // combined in the order state.Multiply(form).
            _matrix = xFormMatrix != null ? currentState.Matrix.Multiply(xFormMatrix) : currentState.Matrix;
        }

        internal static PlacementBuilder CreateBuilder(XForm xForm, Do doOper, GraphicState currentState, OperatorCollection currentContent, Page page)
        {
            return new PlacementBuilder(xForm, doOper, currentState, currentContent, page);
        }

        internal sealed class PlacementBuilder
        {
            private readonly XFormPlacement _instance;

            internal PlacementBuilder(XForm xForm, Do doOper, GraphicState currentState, OperatorCollection currentContent, Page page)
            {
                _instance = new XFormPlacement(xForm, doOper, currentState, currentContent, page);
            }

            internal PlacementBuilder SetParent(XFormPlacement parent)
            {
                _instance.Parent = parent;
                return this;
            }

            /// <summary>
            /// When copyChildPlacements is true, each child is copied through CopyToPlacement with
            /// the new placement as its parent; otherwise the given collection instance itself is
            /// stored and shared.
            /// </summary>
            internal PlacementBuilder ApplyElements(GraphicElementCollection childElements, bool copyChildPlacements)
            {
                if (copyChildPlacements)
                {
                    _instance._elements = CopyElementsToParent(childElements, _instance);
                }
                else
                {
                    _instance._elements = childElements;
                }
                return this;
            }

            internal PlacementBuilder WithOperators(List<Operator> xFormContent)
            {
                _instance.SetContent(xFormContent);
                return this;
            }

            /// <summary>
            /// Build guarantees that Elements and GetOperators are non-null, so a caller that skips
            /// ApplyElements or WithOperators gets an empty collection and an empty list.
            /// </summary>
            internal XFormPlacement Build()
            {
                if (_instance.Elements == null)
                {
                    _instance._elements = new GraphicElementCollection();
                }
                if (_instance.GetOperators() == null)
                {
                    _instance.SetContent(new List<Operator>());
                }
                return _instance;
            }

            private static GraphicElementCollection CopyElementsToParent(GraphicElementCollection childElements, XFormPlacement parent)
            {
                // A null collection passes through as null, and Build later replaces it with an
                // empty collection.
                if (childElements == null)
                {
                    return null;
                }
                List<GraphicElement> elements = childElements.GetElements();
                List<GraphicElement> copiedElements = new List<GraphicElement>(elements.Count);
                for (int i = 0; i < elements.Count; i++)
                {
                    copiedElements.Add(elements[i].CopyToPlacement(parent));
                }
                return new GraphicElementCollection(copiedElements);
            }
        }


        /// <summary>
        /// Gets the name of the XObject in resources
        /// </summary>
        public string Name { get { return GetDoOperator().Name; } }

        /// <summary>
        /// Gets xform object
        /// </summary>
        public XForm XForm { get { return _xForm; } }

        /// <summary>
        /// Gets the list of rendered graphic elements.
        /// </summary>
        public GraphicElementCollection Elements { get { return _elements; } }

        internal void SetElements(GraphicElementCollection value)
        {
            _elements = value;
        }

        internal List<Operator> GetOperators()
        {
            return _xFormContent;
        }

        private void SetContent(List<Operator> value)
        {
            _xFormContent = value;
        }

        internal Do GetDoOperator()
        {
            return _operators[0] as Do;
        }


        /// <summary>
        /// Gets actual rectangle on page
        /// </summary>
        public override Rectangle Rectangle
        {
            // The form's BBox is in form space; transforming it by the combined matrix gives the
            // area the form covers on the page.
            get { return _matrix.Transform(this.XForm.BBox); }
        }

        /// <summary>
        /// Gets or sets position on page
        /// </summary>
        public override Point Position
        {
            set
            {
                // After the base setter runs, the matrix is rebuilt from the graphic state's
                // current matrix in the same way as the constructor, so Rectangle follows the new
                // position.
                base.Position = value;
                var xFormMatrix = this.XForm.Matrix;
                _matrix = xFormMatrix != null ? GetGraphicState().Matrix.Multiply(xFormMatrix) : GetGraphicState().Matrix;
            }
        }

        internal override GraphicElement CopyToPlacement(XFormPlacement parent)
        {
            var xForm = this.XForm;

            var doOper = GetDoOperator();
            // The copy shares this element's graphic state, content and page, and only its parent
            // differs.
            var copy = new XFormPlacement(xForm, doOper, this._graphicState, _currentContent, _page) { Parent = parent };
            // The copy refers to the same element collection instance; its operator list is never
            // set, so GetOperators returns null on the copy.
            copy.SetElements(_elements);

            return copy;
        }

        /// <summary>
        /// Draws Xform on given page according to parent hierarchy
        /// </summary>
        /// <param name="destination">Page where graphic element should be drawn</param>
        public override void AddOnPage(Page destination)
        {
            List<Operator> opers = new List<Operator>();

            var doOper = GetDoOperator();
            // The Do operator is renamed against the destination page's resources before it is
            // written, so the name it uses resolves on that page.
            Operator renamedDo = PageGraphicsWriter.RenameXObject(destination, doOper, _graphicState, null);
            opers.Add(renamedDo);
            // The graphic state and the parent chain are applied around the single Do operator
            // when it is written to the destination.
            PageGraphicsWriter.ApplyGraphicState(destination, _graphicState, Parent, opers);
        }

        /// <summary>
        /// Returns offset relative to graphic element origin
        /// </summary>
        /// <param name="x">X offset relative to graphic element origin</param>
        /// <param name="y">Y offset relative to graphic element origin</param>
        protected override void GetInitialPoint(out double x, out double y)
        {
            // The origin is the lower-left corner of the untransformed form BBox, not of the page
            // rectangle.
            x = this.XForm.BBox.LLX;
            y = this.XForm.BBox.LLY;
        }
    }
}
