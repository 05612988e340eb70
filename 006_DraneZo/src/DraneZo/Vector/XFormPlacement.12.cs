/*
 * Models a form placed on a page through the Do operator it was created with, together with the
 * matrix used to position it. Outside this class, instances come from the nested builder. Its
 * private constructor stores the form and derives the matrix. ApplyElements and ApplyOperators
 * fill the element collection and operator list, and Build replaces either one with an empty value
 * if it is still null. The derived matrix drives Rectangle, and setting Position recomputes it.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Without a deep clone this collection is the same object the caller passed in, so it can
        /// be shared with other placements.
        /// </summary>
        private GraphicElementCollection elements;
        private readonly XForm xForm;
        /// <summary>
        /// Kept separately from the base _operators, which holds only the single Do operator handed
        /// to the base constructor.
        /// </summary>
        private List<Operator> operators;

        private XFormPlacement(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection contents, Page page) : base(new List<Operator> {doOperator}, graphicState, contents, page)
        {
            this.xForm = xForm;
            // Must follow the assignment above, because XForm reads xForm. When the form has no
            // matrix, the graphic-state matrix is used as it is; otherwise it is combined with the
            // form's matrix through hcja.
            _matrix = this.XForm.Matrix != null ? graphicState.Matrix.hcja(this.XForm.Matrix) : graphicState.Matrix;
        }

        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, Do d, GraphicState gs, OperatorCollection c, Page p)
        {
            return new XFormPlacementBuilder(xForm, d, gs, c, p);
        }

        /// <summary>
        /// Taken from the Do operator stored at _operators[0].
        /// </summary>
        public string Name => GetOperatorDo().Name;

        public XForm XForm => xForm;

        public GraphicElementCollection Elements => elements;

        internal void SetElements(GraphicElementCollection value)
        {
            elements = value;
        }

        internal List<Operator> GetOperators()
        {
            return operators;
        }

        private void SetOperators(List<Operator> value)
        {
            operators = value;
        }

        internal Do GetOperatorDo()
        {
            // The base list is built from the Do passed to the constructor, so index 0 holds it;
            // the as cast yields null for any other operator type.
            return _operators[0] as Do;
        }

        /// <summary>
        /// The form's untransformed bounding box is mapped through the current placement matrix.
        /// </summary>
        public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

        public override Point Position
        {
            set
            {
                base.Position = value;
                // Rebuilt by the same rule as the constructor, but from hfkq().Matrix after
                // base.Position has run, so Rectangle uses the matrix that is current after the
                // move.
                _matrix = XForm.Matrix != null ? hfkq().Matrix.hcja(XForm.Matrix) : hfkq().Matrix;
            }
        }

        internal override GraphicElement CloneWithParent(XFormPlacement p)
        {
            // The clone derives its own matrix from the same graphic state and keeps the same Do,
            // so its Name matches this placement's.
            XFormPlacement clone = new XFormPlacement(XForm, GetOperatorDo(), _graphicState, _currentContent, _page) {Parent = p};
            // The element collection is shared by reference, not deep-cloned.
            clone.SetElements(elements);
            return clone;
        }

        public override void AddOnPage(Page destination)
        {
            List<Operator> opList = new List<Operator>
            {
                cto.azlw(destination, GetOperatorDo(), _graphicState, null)
            };
            // The single operator that cto.azlw produces for the destination page is passed on
            // together with this placement's graphic state and parent.
            cto.azlq(destination, _graphicState, Parent, opList);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The lower-left corner of the form's bounding box is taken before any matrix is
            // applied.
            x = XForm.BBox.LLX;
            y = XForm.BBox.LLY;
        }

        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement placement;

            internal XFormPlacementBuilder(XForm xForm, Do d, GraphicState gs, OperatorCollection c, Page p)
            {
                // The placement exists from the builder's construction onward, and every call
                // mutates that one instance.
                placement = new XFormPlacement(xForm, d, gs, c, p);
            }

            internal XFormPlacementBuilder SetParent(XFormPlacement p)
            {
                placement.Parent = p;
                return this;
            }

            internal XFormPlacementBuilder ApplyElements(GraphicElementCollection ge, bool forceDeepClone)
            {
                if (forceDeepClone)
                {
                    // Each element is cloned with the new placement as its parent. A null
                    // collection gives null here, which Build then turns into an empty collection.
                    placement.SetElements(CloneElements(ge, placement));
                }
                else
                {
                    placement.SetElements(ge);
                }

                return this;
            }

            internal XFormPlacementBuilder ApplyOperators(List<Operator> o)
            {
                placement.SetOperators(o);
                return this;
            }

            internal XFormPlacement Build()
            {
                // Repeated Build calls return the same object, so later Apply calls still change
                // an already built placement.
                if (placement.Elements == null)
                {
                    placement.SetElements(new GraphicElementCollection());
                }

                if (placement.GetOperators() == null)
                {
                    placement.SetOperators(new List<Operator>());
                }

                return placement;
            }

            private static GraphicElementCollection CloneElements(GraphicElementCollection ge, XFormPlacement p)
            {
                if (ge == null)
                {
                    return null;
                }

                // Preallocated to the source count, so the cloned list keeps the original order
                // one-for-one.
                List<GraphicElement> elements = ge.hflb();
                List<GraphicElement> newElements = new List<GraphicElement>(elements.Count);
                for (int i = 0; i < elements.Count; i++)
                {
                    newElements.Add(elements[i].CloneWithParent(p));
                }

                return new GraphicElementCollection(newElements);
            }
        }
    }
}
