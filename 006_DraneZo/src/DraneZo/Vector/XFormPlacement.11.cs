/*
 * Represents one placement of a form drawn by a Do operator, holding the form, a combined matrix,
 * child elements and an operator list. Instances come from XFormPlacementBuilder, which Create
 * returns, or from CloneWithParent. Build replaces a missing element collection or operator list
 * with an empty one. The matrix is the graphic state matrix joined with the form's own matrix by
 * hcqm, and setting Position rebuilds it.
 */
using System.Collections.Generic;
using DraneZo.Operators;
namespace DraneZo.Vector {
    public sealed class XFormPlacement : GraphicElement {
        private GraphicElementCollection _elements;
        private readonly XForm _xForm;
        private List<Operator> _placementOperators;
        #region Constructors
        /// <summary>
        /// The base class gets a one-item operator list holding the Do, which is why GetDoOperator
        /// reads index 0.
        /// </summary>
        private XFormPlacement(XForm xform, Do Do, GraphicState gs, OperatorCollection contents, Page page) : base(new List<Operator> { Do }, gs, contents, page) {
            _xForm = xform;
            // _xForm must be assigned first because the XForm property reads it; without a form
            // matrix the graphic state matrix is used alone.
            _matrix = XForm.Matrix != null ? gs.Matrix.hcqm(XForm.Matrix) : gs.Matrix;
        }
        internal static XFormPlacementBuilder Create(XForm xform, Do Do, GraphicState gs, OperatorCollection contents, Page page) {
            return new XFormPlacementBuilder(xform, Do, gs, contents, page);
        }
        #endregion Constructors

        #region Public Members
        
        public string Name => GetDoOperator().Name;
    
        public XForm XForm => _xForm;
        
        public GraphicElementCollection Elements => _elements;
        
        internal void SetElements(GraphicElementCollection elements) {
            _elements = elements;
        }
        internal List<Operator> GetOperators() => _placementOperators;
        private void SetOperators(List<Operator> operators) {
            _placementOperators = operators;
        }
        /// <summary>
        /// Yields null if the first operator is not a Do, and Name then throws a
        /// NullReferenceException.
        /// </summary>
        internal Do GetDoOperator() => _operators[0] as Do;
        public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);
        
        public override Point Position { set
            {
                base.Position = value;
                // The matrix is rebuilt from hfrw() after the base setter runs; without this step
                // Rectangle would keep using the earlier matrix.
                _matrix = XForm.Matrix != null ? hfrw().Matrix.hcqm(XForm.Matrix) : hfrw().Matrix;
            }
        }

        internal override GraphicElement CloneWithParent(XFormPlacement newParent) {
            // The copy gets the new parent but shares this placement's element collection rather
            // than cloning its children.
            var placement = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page){Parent = newParent};
            placement.SetElements(_elements);
            return placement;
        }

        public override void AddOnPage(Page destination) {
            var operators = new List<Operator>();
            var cs = OperatorWriter.emnf(destination, GetDoOperator(), _graphicState, null);
            operators.Add(cs);
            OperatorWriter.emmz(destination, _graphicState, Parent, operators);
        }


        protected override void GetInitialPoint(out double x, out double y) {
            x = XForm.BBox.LowerLeftX;
            y = XForm.BBox.LowerLeftY;
        }

        #endregion Properties overridden from GraphicElement
    #region Nested classes
    internal sealed class XFormPlacementBuilder {
        private readonly XFormPlacement _placement;
        #region Constructors
        internal XFormPlacementBuilder(XForm xform, Do Do, GraphicState gs, OperatorCollection contents, Page page) {
            _placement = new XFormPlacement(xform, Do, gs, contents, page);
        }
        #endregion Constructors
        internal XFormPlacementBuilder SetParent(XFormPlacement placement) {
            _placement.Parent = placement;
            return this;
        }
        /// <summary>
        /// With cloneElements, each child is copied with this placement as its parent; otherwise
        /// the caller's collection is stored unchanged.
        /// </summary>
        internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool cloneElements) {
            if (cloneElements) {
                _placement.SetElements(CloneElements(elements, _placement));
            }
            else {
                _placement.SetElements(elements);
            }

            return this;
        }
        internal XFormPlacementBuilder WithOperators(List<Operator> operators) {
            _placement.SetOperators(operators);
            return this;
        }
        /// <summary>
        /// Returns the same instance on each call, so builder calls made after Build still change
        /// it.
        /// </summary>
        internal XFormPlacement Build() {
            if (_placement.Elements == null) {
                _placement.SetElements(new GraphicElementCollection());
            }
            if (_placement.GetOperators() == null) {
                _placement.SetOperators(new List<Operator>());
            }
            return _placement;
        }
        private static GraphicElementCollection CloneElements(GraphicElementCollection elements, XFormPlacement parent) {
            if (elements == null) {
                return null;
            }
            // Children are read from hfsh() and copied in order; a null input returns null, which
            // Build then replaces with an empty collection.
            var collection1 = elements.hfsh();
            var collection2 = new List<GraphicElement>(collection1.Count);
            for (var index = 0; index < collection1.Count; ++index)
                collection2.Add(collection1[index].CloneWithParent(parent));
            return new GraphicElementCollection(collection2);
        }
    }
        #endregion Nested classes
    }
}
