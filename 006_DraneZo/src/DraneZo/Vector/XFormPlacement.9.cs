/*
 * Models one placement of a form XObject: a single Do operator, the graphic state in effect when
 * it ran, and the graphic elements nested inside the form. Instances come only from Create, which
 * returns a PlacementBuilder. Callers chain SetParent, ApplyElements and WithOperators, then call
 * Build, which supplies an empty element collection or operator list for whatever was left unset.
 * The placement caches a matrix that combines the canvas matrix with the form's own matrix, and
 * both Rectangle and the Position setter depend on that cache.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>Provides access to single placement of form XObject.</summary>
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Nested elements of the form, set through the builder, CloneWithParent or SetElements;
        /// after Build this is never null.
        /// </summary>
        private GraphicElementCollection elements;
        private readonly XForm xform;
        private List<Operator> commands;

        /// <summary>
        /// Private so that outside code must go through Create and the builder. The base receives a
        /// one-item operator list holding only the Do operator, which GetDoOperator expects to find
        /// at index 0.
        /// </summary>
        private XFormPlacement(XForm xform, DraneZo.Operators.Do doOperator, GraphicState canvasState, OperatorCollection contents, Page parent)
            : base(new List<Operator>() { doOperator }, canvasState, contents, parent)
        {
            this.xform = xform;
            // The cached matrix is the canvas matrix multiplied by the form's Matrix, or the
            // canvas matrix alone when the form has none. This must run after xform is assigned,
            // because XForm reads that field.
            this._matrix = (this.XForm.Matrix != null ? canvasState.Matrix.Multiply(this.XForm.Matrix) : canvasState.Matrix);
        }

        internal static PlacementBuilder Create(XForm xform, DraneZo.Operators.Do doOperator, GraphicState canvasState, OperatorCollection contents, Page parent)
        {
            return new PlacementBuilder(xform, doOperator, canvasState, contents, parent);
        }

        /// <summary>Gets resource name of referenced XForm.</summary>
        public string Name
        {
            get
            {
                return GetDoOperator().Name;
            }
        }

        /// <summary>Gets referenced XForm.</summary>
        public XForm XForm
        {
            get
            {
                return this.xform;
            }
        }

        /// <summary>Gets the collection of graphic elements.</summary>
        public GraphicElementCollection Elements
        {
            get
            {
                return this.elements;
            }
        }

        internal void SetElements(GraphicElementCollection value)
        {
            this.elements = value;
        }

        internal List<Operator> GetOperators()
        {
            return this.commands;
        }

        private void SetCommands(List<Operator> value)
        {
            this.commands = value;
        }

        internal DraneZo.Operators.Do GetDoOperator()
        {
            // Returns null if the first stored operator is not a Do.
            return this._operators[0] as DraneZo.Operators.Do;
        }

        /// <summary>Gets the rectangular scope of placement of XForm operator object.</summary>
        public override Rectangle Rectangle
        {
            get
            {
                Matrix matrix = this._matrix;
                // BBox is in the form's own space, and mapping it through the cached matrix gives
                // the area the placement covers on the canvas.
                Rectangle rect = matrix.Transform(this.XForm.BBox);
                return rect;
            }
        }

        /// <summary>Translates XForm relatively inits original coordinates.</summary>
        public override Point Position
        {
            set
            {
                base.Position = value;
                // Recomputed after the base setter runs, so the cache follows the graphic state as
                // it stands after the move; without this, Rectangle would keep using the old
                // matrix.
                this._matrix = (this.XForm.Matrix != null ? this.GetGraphicState().Matrix.Multiply(this.XForm.Matrix) : this.GetGraphicState().Matrix);
            }
        }

        internal override GraphicElement CloneWithParent(XFormPlacement parent)
        {
            // Built directly rather than through the builder, so the clone shares this placement's
            // element collection object instead of copying its members.
            XFormPlacement result = new XFormPlacement(this.XForm, GetDoOperator(), this._graphicState, this._currentContent, this._page) {
                Parent = parent
            };
            result.SetElements(this.elements);
            return result;
        }

        /// <summary>Puts set of operators into certain page stream.</summary>
        /// <param name="destination">Destination page</param>
        public override void AddOnPage(Page destination)
        {
            List<Operator> list = new List<Operator>();
            // The Do operator is cloned for the destination page using this placement's graphic
            // state, and the one-item list is then passed to SaveCanvasState along with that state
            // and Parent.
            Operator value = OperatorWriter.Clone(destination, this.GetDoOperator(), this._graphicState, null);
            list.Add(value);
            OperatorWriter.SaveCanvasState(destination, this._graphicState, this.Parent, list);
        }

        /// <summary>
        /// Returns local coordinates of initial point.
        /// Describes relative position of object lower left corner (in user space).
        /// </summary>
        /// <param name="x">Temporary X</param>
        /// <param name="y">Temporary Y</param>
        protected override void GetInitialPoint(out double x, out double y)
        {
            // Lower-left corner of BBox in the form's own coordinates, before the placement matrix
            // is applied.
            x = this.XForm.BBox.LLX;
            y = this.XForm.BBox.LLY;
        }

        /// <summary>
        /// Wraps one XFormPlacement and changes it in place. Every setter returns the builder for
        /// chaining, and Build returns that same instance, so later calls on the builder alter a
        /// placement that has already been handed out.
        /// </summary>
        internal sealed class PlacementBuilder
        {
            private readonly XFormPlacement result;
            internal PlacementBuilder(XForm xform, DraneZo.Operators.Do doOperator, GraphicState canvasState, OperatorCollection contents, Page parent)
            {
                this.result = new XFormPlacement(xform, doOperator, canvasState, contents, parent);
            }

            internal PlacementBuilder SetParent(XFormPlacement parent)
            {
                this.result.Parent = parent;
                return this;
            }

            internal PlacementBuilder ApplyElements(GraphicElementCollection elements, bool isForClone)
            {
                // When cloning, each element is copied and re-parented to the new placement;
                // otherwise the given collection is shared as is. A null collection stays null
                // here, and Build replaces it with an empty one.
                if (isForClone)
                {
                    this.result.SetElements(XFormPlacement.NullableClone(elements, this.result));
                }
                else
                {
                    this.result.SetElements(elements);
                }
                return this;
            }

            internal PlacementBuilder WithOperators(List<Operator> commands)
            {
                this.result.SetCommands(commands);
                return this;
            }

            internal XFormPlacement Build()
            {
                if (this.result.Elements == null)
                {
                    this.result.SetElements(new GraphicElementCollection());
                }
                if (this.result.GetOperators() == null)
                {
                    this.result.SetCommands(new List<Operator>());
                }
                return this.result;
            }
        }

        /// <summary>
        /// Returns null for null input; otherwise it clones every element with the given parent, in
        /// the same order, into a new collection.
        /// </summary>
        private static GraphicElementCollection NullableClone(GraphicElementCollection source, XFormPlacement parent)
        {
            if (source == null)
            {
                return null;
            }
            List<GraphicElement> list = source.ToList();
            List<GraphicElement> list2 = new List<GraphicElement>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                list2.Add(list[i].CloneWithParent(parent));
            }
            return new GraphicElementCollection(list2);
        }
    }
}
