/*
 * Models a placed XForm on a page and builds it through a nested builder. The constructor keeps
 * the form and computes a placement matrix from the current graphic state and the form's own
 * matrix, and Rectangle maps the form's bounding box through that matrix. The builder creates the
 * placement at once, then its With methods attach a parent, child elements (shared or cloned) and
 * operators. Build replaces a null child collection or operator list with an empty one. AddOnPage
 * writes the Do operator to another page, and Clone re-creates the placement under a new parent.
 */
using System;
using System.Collections.Generic;
using DraneZo.LogicalStructure;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Facades;
using Rectangle = DraneZo.Rectangle;
using Matrix = DraneZo.Matrix;
using DraneZo.Forms;

namespace DraneZo.Vector
{
    /// <summary>
    /// This class is used when XForm is placed on a Page object
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        /// <summary>
        /// Child elements of the placement; Build makes sure this is never null, but Clone and
        /// WithElements may leave it shared with another placement.
        /// </summary>
        private GraphicElementCollection _elements;
        private readonly XForm _xform;
        /// <summary>
        /// Operator list set through the builder; Build turns a null list into an empty one.
        /// </summary>
        private List<Operator> _contents;

        /// <summary>
        /// The base receives a one-item list holding only operation, and GetDoOperator depends on
        /// that layout.
        /// </summary>
        private XFormPlacement(XForm form, Do operation, GraphicState state,
            OperatorCollection currentContent, Page page)
            : base(new List<Operator>() { operation }, state, currentContent, page)
        {
            _xform = form;
            // When the form has its own matrix, the state matrix is combined with it through hhfu;
            // otherwise the state matrix is used as is. Position repeats this same rule.
            _matrix = XForm.Matrix != null ? state.Matrix.hhfu(XForm.Matrix) : state.Matrix;
        }

        /// <summary>
        /// Create builder of XFormPlacement from given data
        /// </summary>
        /// <param name="form">Form to place</param>
        /// <param name="operation">Operation that places form</param>
        /// <param name="state">State of form placement(current on page when put XForm)</param>
        /// <param name="currentContent">Page contents with this XForm</param>
        /// <param name="page">Source page</param>
        /// <returns>Builder of XFormPlacement instance</returns>
        internal static XFormPlacementBuilder CreateBuilder(XForm form, Do operation, GraphicState state,
            OperatorCollection currentContent, Page page)
        {
            return new XFormPlacementBuilder(form, operation, state, currentContent, page);
        }

        /// <summary>
        /// Get name of XForm
        /// </summary>
        public string Name
        {
            // The name comes from the Do operator, not from the XForm object.
            get { return GetDoOperator().Name; }
        }

        /// <summary>
        /// Get XForm instance
        /// </summary>
        public XForm XForm
        {
            get { return _xform; }
        }


        /// <summary>
        /// Get child elements of this one
        /// </summary>
        public GraphicElementCollection Elements
        {
            get { return _elements; }
        }

        /// <summary>
        /// Set child elements of current placement
        /// </summary>
        /// <param name="elements">new elements</param>
        internal void SetElements(GraphicElementCollection elements)
        {
            _elements = elements;
        }

        internal List<Operator> GetOperators()
        {
            return _contents;
        }

        private void SetOperators(List<Operator> value)
        {
            _contents = value;
        }

        internal Do GetDoOperator()
        {
            // Reads the first operator as a Do; the as cast yields null if that entry is some
            // other operator.
            return _operators[0] as Do;
        }

        public override Rectangle Rectangle
        {
            get
            {
                // The form's BBox is in form space, so it is mapped through the placement matrix
                // to get page-space bounds.
                return _matrix.Transform(XForm.BBox);
            }
        }

        public override Point Position
        {
            set
            {
                base.Position = value;
                // The matrix is rebuilt after the base setter runs, from hkka().Matrix, so
                // Rectangle follows the new position.
                _matrix = XForm.Matrix != null ? hkka().Matrix.hhfu(XForm.Matrix) : hkka().Matrix;
            }
        }


        #region GraphicElement Members

        internal override GraphicElement Clone(XFormPlacement newParent)
        {
            // The clone is rebuilt from the same form, Do operator, state, content and page, so
            // its matrix is recomputed rather than copied.
            XFormPlacement clone = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page)
            {
                Parent = newParent
            };
            // The clone gets the same collection instance, so changes to the children show up in
            // both placements.
            clone.SetElements(_elements);
            return clone;
        }
        #endregion

        #region Artifact Members

        /// <summary>
        /// Add artifact as content on page
        /// </summary>
        /// <param name="destination">Page to put</param>
        public override void AddOnPage(Page destination)
        {
            List<Operator> contents = new List<Operator>();

            //Put operation on page
            Operator insertedOperation = PageOperatorWriter.dtwp(destination, GetDoOperator(), _graphicState, null);
            // The inserted operator is collected so that the writer call below receives it
            // together with the state and parent.
            contents.Add(insertedOperation);
            PageOperatorWriter.dtwj(destination, _graphicState, Parent, contents);
        }

        #endregion

        #region GraphicElement Members

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The start point is the lower-left corner of the form's BBox, in form coordinates.
            x = XForm.BBox.LLX;
            y = XForm.BBox.LLY;
        }

        #endregion

        /// <summary>
        /// Each builder wraps one placement created in its constructor, and Build returns that same
        /// instance every time it is called.
        /// </summary>
        internal sealed class XFormPlacementBuilder
        {
            private readonly XFormPlacement _placement;

            internal XFormPlacementBuilder(XForm form, Do operation, GraphicState state,
            OperatorCollection currentContent, Page page)
            {
                _placement = new XFormPlacement(form, operation, state, currentContent, page);
            }

            internal XFormPlacementBuilder WithParent(XFormPlacement placement)
            {
                _placement.Parent = placement;
                return this;
            }

            internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool cloneChildrens)
            {
                // When cloning is requested, each child is cloned with the new placement as
                // parent; otherwise the caller's collection is attached and shared.
                if (cloneChildrens == true)
                    _placement.SetElements(CloneChildren(elements, _placement));
                else
                    _placement.SetElements(elements);
                return this;
            }

            internal XFormPlacementBuilder WithOperators(List<Operator> contents)
            {
                _placement.SetOperators(contents);
                return this;
            }

            internal XFormPlacement Build()
            {
                // A null from CloneChildren or from a missing WithElements call ends up as an
                // empty collection here.
                if (_placement._elements == null)
                    _placement.SetElements(new GraphicElementCollection());

                if (_placement.GetOperators() == null)
                    _placement.SetOperators(new List<Operator>());

                return _placement;
            }

            private static GraphicElementCollection CloneChildren(GraphicElementCollection elements, XFormPlacement newParent)
            {
                if (elements == null)
                    return null;
                List<GraphicElement> oldTransformations = elements.hkkl();
                // The new list is sized to the old count, so the clones keep the order and count
                // of the original children.
                List<GraphicElement> newTransformations = new List<GraphicElement>(oldTransformations.Count);

                //Maintain clone on deep level since newly created transformations are not yet in hierarchy.
                for (int i = 0; i < oldTransformations.Count; i++)
                    newTransformations.Add(oldTransformations[i].Clone(newParent));

                return new GraphicElementCollection(newTransformations);
            }
        }
    }
}
