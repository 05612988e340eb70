/*
 * Models one use of an XForm, made by a Do operator, as a graphic element. Its transform is the
 * graphic state's matrix, combined with the form's own matrix through hbfb when the form has one.
 * The constructor is private, so instances come from XFormPlacementBuilder or from
 * CloneWithParent. The builder sets the parent, the child elements (optionally cloned onto this
 * placement) and an operator list, and Build fills in empty collections for any left null. The Do
 * operator is stored as the only entry of the base operator list, and Name, cloning and AddOnPage
 * read it back from index 0.
 */
namespace DraneZo.Vector
{
    /// <summary>
    /// Represents the placement of an external <see cref="XForm"/> object as a stand-alone graphics element.
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Child elements of the form. A placement returned by Build never has this null;
        /// CloneWithParent shares the source's collection instead of copying it.
        /// </summary>
        private GraphicElementCollection elements;
        private readonly XForm xForm;
        /// <summary>
        /// Operator list kept apart from the base class's _operators, which holds only the Do
        /// operator.
        /// </summary>
        private System.Collections.Generic.List<Operator> operators;

        /// <summary>
        /// The Do operator is wrapped in a one-item list for the base, so GetDoOperator finds it at
        /// index 0.
        /// </summary>
        private XFormPlacement(XForm xForm, Operators.Do operator1, GraphicState graphicState,
            OperatorCollection currentStream, Page page) : base(new
            System.Collections.Generic.List<Operator>() {
                operator1
            }, graphicState, currentStream, page)
        {
            this.xForm = xForm;
            // This reads the XForm property, so xForm must be assigned on the line above first.
            // With no form matrix, the graphic state's matrix is used unchanged.
            this._matrix = this.XForm.Matrix != null
                ? graphicState.Matrix.hbfb(this.XForm.Matrix)
                : graphicState.Matrix;
        }

        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, Operators.Do operator1, GraphicState graphicState,
            OperatorCollection currentStream, Page page)
        {
            return new
                XFormPlacement.XFormPlacementBuilder(xForm, operator1, graphicState, currentStream, page);
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return this.GetDoOperator().Name;
            }
        }

        /// <summary>
        /// Gets the <see cref="XForm"/>.
        /// </summary>
        /// <value>
        /// The x form.
        /// </value>
        public XForm XForm
        {
            get
            {
                return this.xForm;
            }
        }

        /// <summary>
        /// Gets the <see cref="GraphicElementCollection"/>.
        /// </summary>
        /// <value>
        /// The elements.
        /// </value>
        public GraphicElementCollection Elements
        {
            get
            {
                return this.elements;
            }
        }

        internal void SetElements(GraphicElementCollection graphicElementCollection)
        {
            this.elements = graphicElementCollection;
        }

        internal System.Collections.Generic.List<Operator> GetOperators()
        {
            return this.operators;
        }

        private void SetOperators(System.Collections.Generic.List<Operator> operators)
        {
            this.operators = operators;
        }

        internal Operators.Do GetDoOperator()
        {
            // The as cast yields null if the first base operator is not a Do.
            return this._operators[0] as Operators.Do;
        }

        /// <summary>
        /// Gets the <see cref="Rectangle"/>.
        /// </summary>
        /// <value>
        /// The rectangle.
        /// </value>
        public override Rectangle Rectangle
        {
            get
            {
                // Recomputed on every read, so it follows the matrix as it is after any later
                // Position change.
                return this._matrix.Transform(this.XForm.BBox);
            }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public override Point Position
        {
            set
            {
                base.Position = value;
                // Runs after the base setter, with the same null check as the constructor, but it
                // takes the matrix from heoe() rather than the original graphic state.
                this._matrix = this.XForm.Matrix != null
                    ? this.heoe().Matrix.hbfb(this.XForm.Matrix)
                    : this.heoe().Matrix;
            }
        }

        /// <summary>
        /// The clone shares the XForm, Do operator, graphic state, content stream and page, and
        /// reuses this placement's element collection as is. Its operator list is never set.
        /// </summary>
        internal override GraphicElement
            CloneWithParent(XFormPlacement parent)
        {
            var doOperator = this.GetDoOperator();
            var graphicState = this._graphicState;
            var placement = new XFormPlacement(this.XForm, doOperator, graphicState, this._currentContent, this._page)
            {
                Parent = parent
            };
            placement.SetElements(this.elements);
            return placement;
        }

        /// <summary>
        /// Adds the on page with all parents
        /// </summary>
        /// <param name="destination">The destination page.</param>
        public override void AddOnPage(Page destination)
        {
            var operators = new System.Collections.Generic.List<Operator>();
            // A fresh one-item operator list is built from the Do operator for the destination
            // page and then handed to czco with the graphic state and Parent.
            var contentOperator = ContentWriter.czcu(destination, this.GetDoOperator(), this._graphicState, null);
            operators.Add(contentOperator);
            ContentWriter.czco(destination, this._graphicState, this.Parent, operators);
        }

        /// <summary>
        /// The lower-left corner of the form's BBox, taken in form space before any matrix is
        /// applied.
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = this.XForm.BBox.LLX;
            y = this.XForm.BBox.LLY;
        }

        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement placement;

            internal XFormPlacementBuilder(XForm xForm, Operators.Do operator1, GraphicState graphicState,
                OperatorCollection currentStream, Page page)
            {
                placement = new XFormPlacement(xForm, operator1, graphicState, currentStream, page);
            }

            internal XFormPlacementBuilder SetParent(XFormPlacement xFormPlacement)
            {
                this.placement.Parent = xFormPlacement;
                return this;
            }

            /// <summary>
            /// When flag is true, each child is cloned with this placement as its parent. When it
            /// is false, the given collection is shared as is.
            /// </summary>
            internal XFormPlacementBuilder WithElements(GraphicElementCollection graphicElementCollection, bool flag)
            {
                if (flag)
                {
                    this.placement.SetElements(CloneElements(graphicElementCollection, this.placement));
                }
                else
                    placement.SetElements(graphicElementCollection);

                return this;
            }

            internal XFormPlacementBuilder WithOperators(System.Collections.Generic.List<Operator> operators)
            {
                this.placement.SetOperators(operators);
                return this;
            }

            /// <summary>
            /// Call last. Any collection or operator list left unset is replaced with an empty one,
            /// so the getters return non-null after Build.
            /// </summary>
            internal XFormPlacement Build()
            {
                if (placement.Elements == null)
                {
                    this.placement.SetElements(new GraphicElementCollection());
                }

                if (placement.GetOperators() == null)
                {
                    placement.SetOperators(new System.Collections.Generic.List<Operator>());
                }

                return placement;
            }

            /// <summary>
            /// Null input returns null, which Build then turns into an empty collection. For
            /// example, three elements give three clones in the same order, each with
            /// xFormPlacement as its parent.
            /// </summary>
            private static GraphicElementCollection CloneElements(GraphicElementCollection graphicElementCollection, XFormPlacement xFormPlacement)
            {
                if (graphicElementCollection == null)
                    return null;

                var list = graphicElementCollection.heop();
                var list2 = new System.Collections.Generic.List<GraphicElement>(list.Count);
                for (var index = 0; index < list.Count; index++)
                {
                    list2.Add(list[index].CloneWithParent(xFormPlacement));
                }

                return new GraphicElementCollection(list2);
            }
        }
    }
}
