/*
 * Represents one placement of a form XObject: the Do operator that draws it, the graphic state in
 * force, and the form's own child elements. Placements are built through XFormPlacementBuilder.
 * CreatePlacement returns a builder, and the optional steps attach a parent, elements and
 * operators. Resolve then fills any of these left null with empty collections and returns the
 * placement. The combined matrix is computed in the constructor and again whenever Position is
 * set, and Rectangle maps the form's BBox through it.
 */
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    /// Class to represent graphical elements.
    /// </summary> 
    public sealed class XFormPlacement : GraphicElement
    {
        #region public

        /// <summary>
        /// Entry point for construction. The builder is nested so it can reach the private
        /// constructor and the private SetOperators.
        /// </summary>
        internal static XFormPlacementBuilder CreatePlacement(XForm xForm, DraneZo.Operators.Do @do, GraphicState graphicState, OperatorCollection operators, Page page)
        {
            return new XFormPlacementBuilder(xForm, @do, graphicState, operators, page);
        }

        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement _placement;

            internal XFormPlacementBuilder(XForm xForm, DraneZo.Operators.Do @do,
                GraphicState graphicState, OperatorCollection operators, Page page)

            {
                _placement = new XFormPlacement(xForm, @do, graphicState, operators, page);
            }

            internal XFormPlacementBuilder SetParent(XFormPlacement parent)
            {
                _placement.Parent = parent;
                return this;
            }

            /// <summary>
            /// With cloneElements true, each child is copied via CloneFor so the copies belong to
            /// the new placement; otherwise the given collection is shared by reference. A null
            /// collection stays null either way, and Resolve later replaces it.
            /// </summary>
            internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool cloneElements)
            {
                if (cloneElements)
                {
                    _placement.SetElements(CloneCollection(elements, _placement));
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

            /// <summary>
            /// Call last: afterwards Elements and GetOperators() are non-null, so callers can
            /// iterate without checks. Values set earlier are kept.
            /// </summary>
            internal XFormPlacement Resolve()
            {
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
            /// Keeps element order and count. For three source elements the result holds three
            /// clones, each produced by CloneFor with the new placement.
            /// </summary>
            private static GraphicElementCollection CloneCollection(GraphicElementCollection elements, XFormPlacement parent)
            {
                if (elements == null)
                {
                    return null;
                }

                var source = elements.GetElementList();
                var list = new List<GraphicElement>(source.Count);
                for (var index = 0; index < source.Count; index++)
                {
                    list.Add(source[index].CloneFor(parent));
                }

                return new GraphicElementCollection(list);
            }
        }

        private GraphicElementCollection _elements;
        private readonly XForm _xForm;
        private List<Operator> _operatorList;
        /// <summary>
        /// Returns name of the Xobject this placement points to
        /// </summary>
        public string Name
        {
            get
            {
                return GetDoOperator().Name;
            }
        }

        /// <summary>
        /// Returns form xobject this placement points to
        /// </summary>
        public XForm XForm
        {
            get
            {
                return _xForm;
            }
        }

        /// <summary>
        /// Returns form xobject elements
        /// </summary>
        public GraphicElementCollection Elements
        {
            get
            {
                return _elements;
            }
        }

        /// <summary>
        /// Sets form xobject elements
        /// </summary>
        internal void SetElements(GraphicElementCollection value)
        {
            _elements = value;
        }

        internal List<Operator> GetOperators()
        {
            return _operatorList;
        }

        private void SetOperators(List<Operator> value)
        {
            _operatorList = value;
        }

        #endregion

        #region internal

        /// <summary>
        /// Reads the first entry of the inherited operator list. Because of the as cast, a first
        /// entry that is not a Do gives null rather than an exception.
        /// </summary>
        internal DraneZo.Operators.Do GetDoOperator()
        {
            return _operators[0] as DraneZo.Operators.Do;
        }

        #endregion

        #region private

        private XFormPlacement(XForm xForm, DraneZo.Operators.Do @do, GraphicState graphicState,
            OperatorCollection operators, Page page) :
            base(new List<Operator> { @do }, graphicState, operators, page)
        {
            _xForm = xForm;
            // When the form has its own matrix it is multiplied onto the graphic-state matrix;
            // otherwise the graphic-state matrix is used alone.
            _matrix = this.XForm.Matrix != null ? graphicState.Matrix.Multiply(this.XForm.Matrix) : graphicState.Matrix;
        }

        #endregion

        #region override

        /// <inheritdoc />
        public override Rectangle Rectangle
        {
            get
            {
                return _matrix.Transform(this.XForm.BBox);
            }
        }

        /// <inheritdoc />
        public override Point Position
        {
            set
            {
                base.Position = value;
                // Recomputed after the base setter, from the current graphic state, so Rectangle
                // reflects the new position rather than the matrix captured at construction.
                _matrix = this.XForm.Matrix != null ? GetGraphicState().Matrix.Multiply(this.XForm.Matrix) : GetGraphicState().Matrix;
            }
        }

        internal override GraphicElement CloneFor(XFormPlacement parent)
        {
            // The copy reuses this placement's Do operator, graphic state, content and page. It
            // shares the same element collection rather than cloning the children.
            var copy = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page) { Parent = parent };
            copy.SetElements(_elements);
            return copy;
        }

        /// <inheritdoc />
        public override void AddOnPage(Page destination)
        {
            var operators = new List<Operator>();
            // Builds a Do operator for the destination page from this placement's Do and graphic
            // state, then appends it together with the graphic state and Parent.
            var @operator = OperatorWriter.CreateOperator(destination, GetDoOperator(), _graphicState, null);
            operators.Add(@operator);
            OperatorWriter.AppendOperators(destination, _graphicState, Parent, operators);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The initial point is the lower-left corner of the form's BBox, in form space before
            // any matrix is applied.
            x = this.XForm.BBox.LLX;
            y = this.XForm.BBox.LLY;
        }
        #endregion
    }

}
