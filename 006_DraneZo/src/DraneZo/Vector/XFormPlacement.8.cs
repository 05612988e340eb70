/*
 * Wraps a form XObject drawn by a single Do operator as a movable graphic element whose placement
 * matrix comes from the current graphic state and the form's own matrix. New placements come from
 * the nested builder, which sets parent, child elements and placement operators and then fills any
 * unset collection with an empty one in Build, or from CopyWithParent. Setting Position recomputes
 * the matrix, so Rectangle, which is the form's bounding box mapped through that matrix, follows
 * the move. Copies share the form, the graphic state and the child collection of their source.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using Point = DraneZo.Point;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents XForm as GraphicElement. Allows operations of placement (translation and scaling).
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        private GraphicElementCollection _elements;
        private readonly XForm _xForm;
        private List<Operator> _placementOperators;

        private XFormPlacement(XForm xForm, Do doOperator, GraphicState gfxState, OperatorCollection content, Page owner)
            : base(new List<Operator> { doOperator }, gfxState, content, owner)
        {
            _xForm = xForm;
            // The placement matrix is the graphic state matrix multiplied by the form's Matrix
            // when the form has one; otherwise it is the state matrix as is.
            _matrix = XForm.Matrix != null ? gfxState.Matrix.MultiplyByCopy(XForm.Matrix) : gfxState.Matrix;
        }

        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, Do doOperator, GraphicState gfxState, OperatorCollection content, Page owner)
        {
            return new(xForm, doOperator, gfxState, content, owner);
        }

        /// <summary>
        /// Gets name of XForm in resource collection.
        /// </summary>
        public string Name => GetDoOperator().Name;

        /// <summary>
        /// Gets XForm.
        /// </summary>
        public XForm XForm => _xForm;

        /// <summary>
        /// Gets graphical elements of the XForm.
        /// </summary>
        public GraphicElementCollection Elements => _elements;

        internal void SetElements(GraphicElementCollection elements)
        {
            _elements = elements;
        }

        internal List<Operator> GetOperators()
        {
            return _placementOperators;
        }

        private void SetOperators(List<Operator> operators)
        {
            _placementOperators = operators;
        }

        internal Do GetDoOperator()
        {
            // The constructor puts the Do operator at index 0 of the base operator list, so this
            // cast recovers it, and Name reads the resource name from it.
            return _operators[0] as Do;
        }

        /// <summary>
        /// Gets graphical element's rectangle in default user space.
        /// </summary>
        public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

        /// <summary>
        /// Gets or sets graphical element's position.
        /// </summary>
        public override Point Position
        {
            set
            {
                base.Position = value;
                // The matrix is recomputed after the base setter runs, by the same rule as in the
                // constructor, so the cached matrix, and Rectangle with it, matches the graphic
                // state in effect after the move.
                _matrix = XForm.Matrix != null ? GetGraphicState().Matrix.MultiplyByCopy(XForm.Matrix) : GetGraphicState().Matrix;
            }
        }

        /// <inheritdoc />
        internal override GraphicElement CopyWithParent(XFormPlacement parent)
        {
            var result = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page) { Parent = parent };
            // Child elements are shared, not copied, so the nested forms reached through this copy
            // are the same objects as in the source.
            result.SetElements(_elements);
            return result;
        }

        /// <inheritdoc />
        public override void AddOnPage(Page destination)
        {
            var content = new List<Operator>();
            Operator xForm = ContentOperatorHelper.CloneOperator(destination, GetDoOperator(), _graphicState, null);
            content.Add(xForm);
            ContentOperatorHelper.AddContentOperators(destination, _graphicState, Parent, content);
        }

        /// <inheritdoc />
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = XForm.BBox.LowerLeftX;
            y = XForm.BBox.LowerLeftY;
        }

        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement _placement;

            internal XFormPlacementBuilder(XForm xForm, Do doOperator, GraphicState gfxState, OperatorCollection content, Page owner)
            {
                _placement = new(xForm, doOperator, gfxState, content, owner);
            }

            internal XFormPlacementBuilder SetParent(XFormPlacement element)
            {
                _placement.Parent = element;
                return this;
            }

            /// <summary>
            /// For a filler pattern, each element is copied with this placement as its Parent;
            /// otherwise the given collection is attached as is, and its elements keep the Parent
            /// they already had.
            /// </summary>
            internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool isFillerPattern = false)
            {
                if (isFillerPattern)
                {
                    _placement.SetElements(Clone(elements, _placement));
                }
                else
                {
                    _placement.SetElements(elements);
                }

                return this;
            }

            internal XFormPlacementBuilder WithOperators(List<Operator> operators)
            {
                _placement.SetOperators(operators);
                return this;
            }

            internal XFormPlacement Build()
            {
                // These null checks make Build the point where unset elements and operators become
                // empty, so Elements and GetOperators never return null on a built placement, even
                // after WithElements was given null.
                if (_placement.Elements == null)
                {
                    _placement.SetElements(new GraphicElementCollection());
                }

                if (_placement.GetOperators() == null)
                {
                    _placement.SetOperators(new List<Operator>());
                }

                return _placement;
            }

            /// <summary>
            /// Copies only the top level: CopyWithParent runs once per element, and a nested
            /// XFormPlacement copy still shares its own child collection. A null input yields null.
            /// </summary>
            private static GraphicElementCollection Clone(GraphicElementCollection elements, XFormPlacement parent)
            {
                if (elements == null)
                {
                    return null;
                }

                var sourceElements = elements.GetNativeElements();
                var deepClonedElements = new List<GraphicElement>(sourceElements.Count);

                for (int i = 0; i < sourceElements.Count; i++)
                {
                    deepClonedElements.Add(sourceElements[i].CopyWithParent(parent));
                }

                return new GraphicElementCollection(deepClonedElements);
            }
        }
     }
 }
