/*
 * Models one drawing of a form XObject by a Do operator, with the form's content exposed as child
 * graphic elements. The placement's matrix is the graphic state matrix multiplied by the form's
 * own matrix, or just the graphic state matrix when the form has none. Both Rectangle and the
 * Position setter rely on that matrix. Instances are made through the nested builder:
 * CreateBuilder, then SetParent, WithElements and WithOperators, then Build. Build turns a missing
 * element collection or extra-operator list into an empty one.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents placement of form xobject (drawing of xobject via "Do" operator).
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Child elements of the form; Build guarantees a non-null collection, while
        /// CloneWithParent shares the source's collection.
        /// </summary>
        private GraphicElementCollection _elements;

        private readonly XForm _xForm;

        /// <summary>
        /// Operators kept alongside the Do operator and returned by GetOperators; Build replaces
        /// null with an empty list.
        /// </summary>
        private List<Operator> _extraOperators;

        /// <summary>
        /// The base receives a one-item list holding only op, which is why GetDoOperator can read
        /// index 0.
        /// </summary>
        private XFormPlacement(XForm xForm, DraneZo.Operators.Do op, GraphicState gs, OperatorCollection currentContent, DraneZo.Page page)
            : base(new List<Operator> { op }, gs, currentContent, page)
        {
            _xForm = xForm;
            // Computed once here; the Position setter repeats the same formula after the graphic
            // state changes.
            _matrix = this.XForm.Matrix != null
               ? gs.Matrix.Multiply(this.XForm.Matrix)
               : gs.Matrix;
        }

        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, DraneZo.Operators.Do op, GraphicState gs, OperatorCollection currentContent, DraneZo.Page page)
            => new XFormPlacementBuilder(xForm, op, gs, currentContent, page);

        /// <summary>
        /// Gets the name of xobject in resources (/R10, /Fm2, /ImageXYZ....)
        /// </summary>
        public string Name
        {
            get
            {
                // The name comes from the Do operator's operand, not from the XForm object.
                return GetDoOperator().Name;
            }
        }

        /// <summary>
        /// Gets the instance of form xobject that the operator draws.
        /// </summary>
        public XForm XForm
        {
            get
            {
                return _xForm;
            }
        }

        /// <summary>
        /// Gets the collection of graphic elements in xform xobject.
        /// </summary>
        public GraphicElementCollection Elements
        {
            get
            {
                return _elements;
            }
        }

        internal void SetElements(GraphicElementCollection elements)
        {
            _elements = elements;
        }

        internal List<Operator> GetOperators()
        {
            return _extraOperators;
        }

        private void SetExtraOperators(List<Operator> operatorList)
        {
            _extraOperators = operatorList;
        }

        internal DraneZo.Operators.Do GetDoOperator()
        {
            // The cast yields null if index 0 holds an operator of another type.
            return _operators[0] as DraneZo.Operators.Do;
        }

        /// <summary>
        /// Bounding box of the xobject placement. 
        /// </summary>
        /// <remarks>Might not be accurate for bounding boxes of xobjects with rotation or skewing.</remarks>
        public override Rectangle Rectangle
        {
            get
            {                
                // Recomputed on every read from the current matrix, so it follows any Position
                // change.
                return _matrix.Transform(this.XForm.BBox);
            }
        }

        /// <summary>
        /// Gets/sets the position of placement. Rotation or scaling won't be changed.
        /// Note: This will require coordinate system changes, so after setting the position, other previously accessed objects became invalid.
        /// </summary>
        public override Point Position
        {
            set
            {
                base.Position = value;
                // Without this recomputation Rectangle would keep mapping the BBox through the
                // matrix from before the move.
                _matrix = this.XForm.Matrix != null
                    ? GetGraphicState().Matrix.Multiply(this.XForm.Matrix)
                    : GetGraphicState().Matrix;
            }
        }

        internal override GraphicElement CloneWithParent(XFormPlacement parent)
        {
            var xForm = this.XForm;
            var op = GetDoOperator();
            // The clone reuses this placement's Do operator instance, graphic state, content and
            // page; only Parent differs.
            var xfp = new XFormPlacement(xForm, op, this._graphicState, _currentContent, _page) { Parent = parent };
            // The element collection is shared rather than copied, so the children keep whatever
            // Parent they already had.
            xfp.SetElements(this._elements);
            return xfp;
        }

        /// <summary>
        /// Adds instance to specified page.
        /// </summary>
        /// <param name="destination">Target page.</param>
        public override void AddOnPage(DraneZo.Page destination)
        {
            List<Operator> operotors = new List<Operator>();
            // Builds a Do operator valid for the destination page from the existing one and this
            // graphic state.
            Operator op = WriterHelper.CreateDoOperator(destination, GetDoOperator(), this._graphicState, null);

            operotors.Add(op);
            // The single new Do operator is appended to the destination's contents under this
            // graphic state and Parent.
            WriterHelper.AddOnPageContents(
                destination,
                this._graphicState,
                this.Parent,
                operotors);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The lower-left corner of the form's BBox, taken in form space before any matrix is
            // applied.
            x = this.XForm.BBox.LLX;
            y = this.XForm.BBox.LLY;
        }

        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement _placement;
            internal XFormPlacementBuilder(XForm xForm, DraneZo.Operators.Do op, GraphicState gs, OperatorCollection currentContent, DraneZo.Page page)
            {
                _placement = new XFormPlacement(xForm, op, gs, currentContent, page);
            }

            internal XFormPlacementBuilder SetParent(XFormPlacement parent)
            {
                _placement.Parent = parent;
                return this;
            }

            internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool deepCopyFromParent)
            {
                // A deep copy clones each element with this new placement as Parent, while a
                // shallow set shares the caller's collection as is.
                if (deepCopyFromParent)
                    _placement.SetElements(DeepCopyElements(elements, _placement));
                else
                    _placement.SetElements(elements);
                return this;
            }

            internal XFormPlacementBuilder WithOperators(List<Operator> operatorList)
            {
                _placement.SetExtraOperators(operatorList);
                return this;
            }

            internal XFormPlacement Build()
            {
                // Defaults are filled only when nothing was set, so values given through the
                // builder methods are kept.
                if (_placement.Elements == null)
                {
                    _placement.SetElements(new GraphicElementCollection());
                }
                if (_placement.GetOperators() == null)
                {
                    _placement.SetExtraOperators(new List<Operator>());
                }
                return _placement;
            }

            private static GraphicElementCollection DeepCopyElements(GraphicElementCollection elements, XFormPlacement parent)
            {
                // A null input stays null here, and Build then substitutes an empty collection.
                if (elements == null)
                    return null;
                var list = elements.GetList();
                var copiedList = new List<GraphicElement>(list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    // A nested XFormPlacement child's CloneWithParent shares its own elements, so
                    // copying goes one level deep.
                    copiedList.Add(list[i].CloneWithParent(parent));
                }
                return new GraphicElementCollection(copiedList);
            }
        }
    }
}
