/*
 * Describes one placement of an XForm on a page, driven by a single Do operator held in the base
 * operator list. The placement's matrix combines the graphic state matrix with the form's own
 * matrix, and Rectangle and Position read it. Instances are made through XFormPlacementBuilder,
 * which can attach cloned child elements and then fills any unset collections with empty ones.
 * AddOnPage writes the Do operator to another page and then pushes the graphic state around it.
 */
using System;
using System.Collections.Generic;

using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents XForm element which draw on Page. Contains some set of operators.
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Set by the builder or by Clone, and never null once Build has run.
        /// </summary>
        private GraphicElementCollection childElements;
        private readonly XForm xForm;
        /// <summary>
        /// Kept apart from the base operator list, which holds only the Do operator; left null
        /// until the builder supplies a list or Build substitutes an empty one.
        /// </summary>
        private List<Operator> operators;

        /// <summary>
        /// The base receives a one-element list, so GetDoOperator can read the Do operator back at
        /// index 0.
        /// </summary>
        private XFormPlacement(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection operatorCollection, Page page)
            : base(new List<Operator> {doOperator}, graphicState, operatorCollection, page)
        {
            this.xForm = xForm;
            // With no form matrix, the placement uses the graphic state matrix unchanged;
            // otherwise it uses the product of the two, in this order.
            _matrix = XForm.Matrix != null ? graphicState.Matrix.multiply(XForm.Matrix) : graphicState.Matrix;
        }
        
        internal static XFormPlacementBuilder CreateBuilder(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection operatorCollection, Page page)
        {
            return new XFormPlacementBuilder(xForm, doOperator, graphicState, operatorCollection, page);
        }

        /// <summary>
        /// The placement's name is the name carried by its Do operator.
        /// </summary>
        public string Name => GetDoOperator().Name;

        /// <summary>
        /// Gets XForm object which placed to page.
        /// </summary>
        public XForm XForm => xForm;

        /// <summary>
        /// GraphicElementCollection which stored in the operand of this XFormPlacement.
        /// </summary>
        public GraphicElementCollection Elements => childElements;

        internal void SetElements(GraphicElementCollection value)
        {
            childElements = value;
        }

        internal List<Operator> GetOperators()
        {
            return operators;
        }

        private void SetOperators(List<Operator> value)
        {
            operators = value;
        }

        internal Do GetDoOperator()
        {
            // The 'as' cast yields null instead of throwing if the first operator is not a Do.
            return _operators[0] as Do;
        }

        /// <summary>
        /// The form's bounding box is mapped through the combined matrix, so the rectangle follows
        /// both the placement and the form matrix.
        /// </summary>
        public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

        public override Point Position
        {
            set
            {
                base.Position = value;
                // Rebuilds the combined matrix from the graphic state after the base setter has
                // run, using the same formula as the constructor, so Rectangle reflects the new
                // position.
                _matrix = (XForm.Matrix != null) ? GetGraphicState().Matrix.multiply(XForm.Matrix) : GetGraphicState().Matrix;
            }
        }

        internal override GraphicElement Clone(XFormPlacement parentElement)
        {
            // The copy has the given parent and reuses this placement's child collection by
            // reference; its children are not cloned or re-parented here.
            var result = new XFormPlacement(xForm, GetDoOperator(), _graphicState, _currentContent, _page)
            {
                Parent = parentElement
            };
            result.SetElements(childElements);
            return result;
        }

        public override void AddOnPage(Page destination)
        {
            var addedOperators = new List<Operator>();
            // The operator returned for the destination page is collected and handed to
            // PushGraphicState together with the parent.
            Operator doOperator = GraphicElementWriter.AddOperator(destination, GetDoOperator(), _graphicState, null);
            addedOperators.Add(doOperator);

            GraphicElementWriter.PushGraphicState(destination, _graphicState, Parent, addedOperators);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The lower-left corner of the form's bounding box, before any matrix is applied.
            x = XForm.BBox.LLX;
            y = XForm.BBox.LLY;
        }

        /// <summary>
        /// Create the builder, chain the setters, then call Build; cloned children get the
        /// placement under construction as their parent.
        /// </summary>
        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement xFormPlacement;
        
            internal XFormPlacementBuilder(XForm xForm, Do doOperator, GraphicState graphicState, OperatorCollection operatorCollection, Page page)
            {
                xFormPlacement = new XFormPlacement(xForm, doOperator, graphicState, operatorCollection, page);
            }
        
            internal XFormPlacementBuilder SetParent(XFormPlacement parentElement)
            {
                xFormPlacement.Parent = parentElement;
                return this;
            }

            internal XFormPlacementBuilder SetElements(GraphicElementCollection value, bool needClone)
            {
                if (needClone)
                    xFormPlacement.SetElements(Clone(value, xFormPlacement));
                else
                    xFormPlacement.SetElements(value);
                return this;
            }

            internal XFormPlacementBuilder SetOperators(List<Operator> value)
            {
                xFormPlacement.SetOperators(value);
                return this;
            }

            internal XFormPlacement Build()
            {
                // Replaces null collections with empty ones, so Elements and GetOperators never
                // return null on a built placement.
                if (xFormPlacement.Elements == null)
                    xFormPlacement.SetElements(new GraphicElementCollection());
                if (xFormPlacement.GetOperators() == null)
                    xFormPlacement.SetOperators(new List<Operator>());
                return xFormPlacement;
            }
        
            private static GraphicElementCollection Clone(GraphicElementCollection values, XFormPlacement xFormPlacement)
            {
                // A null collection stays null here, and Build later turns it into an empty one.
                if (values == null)
                    return null;
                var originalCollection = values.GetList();
                var cloned = new List<GraphicElement>(originalCollection.Count);
            
                // Each element is cloned with the new placement as its parent, in the original
                // order.
                for (var i = 0; i < originalCollection.Count; i++)
                    cloned.Add(originalCollection[i].Clone(xFormPlacement));
            
                return new GraphicElementCollection(cloned);
            }
        }
    }
}
