namespace DraneZo.Vector
{
	using System;
	using System.Collections.Generic;

	using DraneZo.Operators;

    /// <summary>
    /// XForm with a placement.
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        #region Fields

        /// <summary>
        /// The elements of the XForm.
        /// </summary>
        private GraphicElementCollection _elements;

        /// <summary>
        /// A descriptor of the XObject. Must be an instance of <see cref="XForm"/>.
        /// </summary>
        private readonly XForm _xForm;

        /// <summary>
        /// Contains operators of the painting block.
        /// </summary>
        private List<Operator> _paintBlock;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="xForm">The XForm.</param>
        /// <param name="drawOperator">The operator that draws the element.</param>
        /// <param name="graphicState">The state of graphic.</param>
        /// <param name="currentContent">The current content.</param>
        /// <param name="page">The parent page.</param>
        private XFormPlacement(XForm xForm, Do drawOperator, GraphicState graphicState, OperatorCollection currentContent, Page page) : 
            base(new List<Operator> { drawOperator }, graphicState, currentContent, page)
        {
            _xForm = xForm;
            // Must run after _xForm is set, because the XForm property reads _xForm. The form's
            // own matrix is combined with the graphic state matrix when present; otherwise the
            // state matrix is used alone.
            _matrix = XForm.Matrix is null ? graphicState.Matrix : graphicState.Matrix.Multiply(XForm.Matrix);
        }

        /// <summary>
        /// Creates a builder of an <see cref="XFormPlacement"/> instance.
        /// </summary>
        /// <inheritdoc cref="XFormPlacement.XFormPlacement(XForm, Do, GraphicState, OperatorCollection, Page)"/>
        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, Do drawOperator, GraphicState graphicState, OperatorCollection currentContent, Page page)
        {
            // The builder wraps one instance created here, so every Build call on it returns that
            // same object.
            return new XFormPlacementBuilder(xForm, drawOperator, graphicState, currentContent, page);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The name of the element.
        /// </summary>
        public string Name { get { return GetDoOperator().Name; } }

        /// <summary>
        /// Gets the XForm.
        /// </summary>
        public XForm XForm { get { return _xForm; } }

        /// <summary>
        /// The elements of the XForm.
        /// </summary>       
        public GraphicElementCollection Elements { get { return _elements; } }

        /// <summary>
        /// Sets the elements of the XForm.
        /// </summary>
        internal void SetElements(GraphicElementCollection value) { _elements = value; }

        /// <summary>
        /// Gets the containing block of operators.
        /// </summary>
        internal List<Operator> GetOperators() { return _paintBlock; }

        /// <summary>
        /// Sets the containing block of operators.
        /// </summary>
        private void SetOperators(List<Operator> value) { _paintBlock = value; }

        /// <summary>
        /// Gets the drawing operator.
        /// </summary>
        internal Do GetDoOperator() { return _operators[0] as Do; }

        /// <inheritdoc/>
        public override Rectangle Rectangle { get { return _matrix.Transform(XForm.BBox); } }

        /// <inheritdoc/>
        public override Point Position
        {
            set
            {
                base.Position = value;
                // _matrix is rebuilt from the graphic state after the base setter runs, so
                // Rectangle reflects the placement as left by the move.
                _matrix = XForm.Matrix is null ? GraphicState.Matrix : GraphicState.Matrix.Multiply(XForm.Matrix);
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc/>      
        internal override GraphicElement CloneWithParent(XFormPlacement parent)
        {
            // The clone reuses the same Do operator, graphic state, content and page; only the
            // parent differs.
            var xFormClone = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page) { Parent = parent };
            // The child collection is shared by reference, so changes made through either
            // placement are seen by both.
            xFormClone._elements = _elements;
            return xFormClone;
        }

        /// <inheritdoc/>
        public override void AddOnPage(Page destination)
        {
            var content = new List<Operator>();

            // The destination gets a single operator built from this placement's Do operator and
            // graphic state.
            var op = OperatorBuilder.MakeGraphicalXFormOperator(destination, GetDoOperator(), _graphicState, null);
            content.Add(op);

            OperatorBuilder.MakeDom(destination, _graphicState, Parent, content);
        }

        /// <inheritdoc/>
		protected override void GetInitialPoint(out double x, out double y)
		{
            // The initial point is the lower-left corner of the form's bounding box, before any
            // matrix is applied.
            x = XForm.BBox.LLX;
            y = XForm.BBox.LLY;
		}

        #region Components

        /// <summary>
        /// Provides a fluent interface for building an <see cref="XFormPlacement"/> instance.
        /// </summary>
        internal sealed class XFormPlacementBuilder
        {
            #region Fields

            /// <summary>
            /// The instance of the object being built.
            /// </summary>
            private readonly XFormPlacement _toBuild;

            #endregion

            #region Constructors

            /// <summary>
            /// Creates an instance of <see cref="XFormPlacementBuilder"/>.
            /// </summary>
            /// <inheritdoc cref="XFormPlacement.XFormPlacement(XForm, Do, GraphicState, OperatorCollection, Page)"/>
            internal XFormPlacementBuilder(XForm xForm, Do drawOperator, GraphicState graphicState, OperatorCollection currentContent, Page page) { _toBuild = new XFormPlacement(xForm, drawOperator, graphicState, currentContent, page); }

            #endregion

            #region Methods

            /// <summary>
            /// Sets the parent element.
            /// </summary>
            /// <param name="value">The parent element.</param>
            /// <inheritdoc cref="GraphicElement.Parent" />
            internal XFormPlacementBuilder WithParent(XFormPlacement value)
            {
                _toBuild.Parent = value;
                return this;
            }

            /// <inheritdoc cref="XFormPlacement.Elements" />
            internal XFormPlacementBuilder WithElements(GraphicElementCollection value, bool isClone)
            {
                // When cloning, each child is copied with the placement under construction as its
                // parent. Otherwise the caller's collection is shared as is.
                if (isClone) { _toBuild._elements = Clone(value, _toBuild); }
                else { _toBuild._elements = value; }

                return this;
            }

            /// <summary>
            /// Sets the containing block of operators.
            /// </summary>
            internal XFormPlacementBuilder WithOperators(List<Operator> value)
            {
                _toBuild.SetOperators(value);
                return this;
            }

            /// <summary>
            /// Building an instance with making null of some elements.
            /// </summary>
            internal XFormPlacement Build()
            {
                // Build guarantees that Elements and the operator block are never null. If they
                // were not supplied, empty collections are used instead.
                if (_toBuild.Elements is null) { _toBuild._elements = new GraphicElementCollection(); }
                if (_toBuild.GetOperators() is null) { _toBuild._paintBlock = new List<Operator>(); }

                return _toBuild;
            }

            /// <summary>
            /// Helper method to clone an element collection.
            /// </summary>
            /// <param name="original">The original element collection.</param>
            /// <param name="parent">The new parent element.</param>
            private static GraphicElementCollection Clone(GraphicElementCollection original, XFormPlacement parent)
            {
                // A null collection yields null, which Build later replaces with an empty
                // collection.
                if (original is null) { return null; }
                
                // Arrange.
                List<GraphicElement> originalList = original.GetList();
                // Clones are added in the original order, one for each source element.
                var clonedList = new List<GraphicElement>(originalList.Count);

                // Act.
                for (int i = 0; i < originalList.Count; i++) { clonedList.Add(originalList[i].CloneWithParent(parent)); }

                return new GraphicElementCollection(clonedList);
            }
            #endregion
        }

        #endregion
        #endregion
    }
}
