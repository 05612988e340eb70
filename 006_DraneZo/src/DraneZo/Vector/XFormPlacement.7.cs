/*
 * Models one drawing of a form XObject on a page: the placement wraps a single Do operator and a
 * matrix that combines the graphic state matrix with the form's own matrix. Instances are only
 * built through PlacementBuilder: Create makes the placement, optional Configure calls set its
 * parent, child elements and temporary operator list, and EnsureConfigured fills in empty values
 * for anything left null. Rectangle, Position and AddOnPage all read that matrix or the Do
 * operator, so both must be set before they are used.
 */
using System;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Vector;
using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents place where form Xobject applyed on Page.
    /// </summary>
    public sealed class XFormPlacement : GraphicElement
    {
        private GraphicElementCollection _elements;
        private readonly XForm _form;
        private List<Operator> _tempOperators;

        private XFormPlacement(XForm form, Do op, GraphicState state, OperatorCollection contents, Page page)
            : base(new List<Operator>() { op }, state, contents, page)
        {
            _form = form;

            // The XForm property reads _form, so _form has to be assigned first. When the form has
            // no matrix of its own, the graphic state matrix is used alone.
            _matrix = XForm.Matrix != null ? state.Matrix.Multiply(XForm.Matrix) : state.Matrix;
        }

        internal static PlacementBuilder Create(XForm form, Do operator_, GraphicState state, OperatorCollection contents, Page page)
        {
            return new PlacementBuilder(form, operator_, state, contents, page);
        }

        internal sealed class PlacementBuilder
        {
            private readonly XFormPlacement _xFormPlacement;

            internal PlacementBuilder(XForm form, Do operator_, GraphicState state, OperatorCollection contents, Page page) 
            {
                _xFormPlacement = new XFormPlacement(form, operator_, state, contents, page);
            }

            internal PlacementBuilder Configure(XFormPlacement parent)
            {
                _xFormPlacement.Parent = parent;
                return this;
            }

            internal PlacementBuilder Configure(GraphicElementCollection elements, bool copyElements)
            {
                // With copyElements, each child is cloned with the new placement as its parent.
                // Without it, the caller's collection is stored as it is, along with the parents
                // its elements already have.
                if (copyElements) 
                    _xFormPlacement.SetElements(CreateIndependentCopy(elements, _xFormPlacement));           
                else
                    _xFormPlacement.SetElements(elements);           
                return this;
            }

            private static GraphicElementCollection CreateIndependentCopy(GraphicElementCollection source, XFormPlacement parent)
            {
                // A null source stays null here. EnsureConfigured later replaces it with an empty
                // collection.
                if (source == null)
                    return null;

                List<GraphicElement> src = source.ElementsToList();
                List<GraphicElement> dst = new List<GraphicElement>(src.Count);
                for (int i = 0; i < src.Count; i++)
                {
                    // Each clone is bound to the new placement, so it reports this placement as
                    // its parent and not the one it was copied from.
                    dst.Add(src[i].CloneWithParent(parent));
                }
                return new GraphicElementCollection(dst);
            }

            internal PlacementBuilder Configure(List<Operator> tempOperators)
            {
                _xFormPlacement.TempOperators(tempOperators);
                return this;
            }

            internal XFormPlacement EnsureConfigured()
            {
                // Defaults are applied only to values that are still null. Anything set earlier
                // through Configure is kept.
                if (_xFormPlacement.Elements == null)
                    _xFormPlacement.SetElements(new GraphicElementCollection());
                if (_xFormPlacement.GetOperators() == null)
                    _xFormPlacement.TempOperators(new List<Operator>());

                return _xFormPlacement;
            }
        }

        /// <summary>
        /// Gets the name of external XForm object.
        /// </summary>
        public string Name
        {
            // GetDoOperator casts the first entry of _operators with as, so Name throws
            // NullReferenceException if that entry is not a Do.
            get { return GetDoOperator().Name; }
        }

        /// <summary>
        /// Gets instruction set used in this XForm operator.
        /// (PDF Operator "Do". Used for drawing XForm object.)
        /// </summary>
        public XForm XForm
        {
            get { return _form; }
        }

        /// <summary>
        /// Gets whole document element collection stored in current placement.
        /// </summary>
        public GraphicElementCollection Elements
        {
            get { return _elements; }
        }

        internal void SetElements(GraphicElementCollection elem)
        {
            _elements = elem;
        }

        internal List<Operator> GetOperators()
        {
            return _tempOperators;
        }

        private void TempOperators(List<Operator> value)
        {
            _tempOperators = value;
        }

        internal Do GetDoOperator()
        {
            return _operators[0] as Do;
        }

        /// <summary>
        /// Gets the rectangle, that represents area on page where XForm placement applyed.
        /// Note, if used rotation or shearing, than this rectangle will be not so tight.
        /// </summary>
        public override Rectangle Rectangle
        {
            get
            {
                return _matrix.Transform(XForm.BBox);
            }
        }

        /// <summary>
        /// Gets or sets the element start position on page.
        /// (Left-bottom point).
        /// </summary>
        public override Point Position
        {
            set
            {
                base.Position = value;

                // The matrix is rebuilt from GraphicState.Matrix after the base setter runs.
                // Rectangle then maps the BBox through the state that the new position leaves.
                _matrix = XForm.Matrix != null ? GraphicState.Matrix.Multiply(XForm.Matrix) : GraphicState.Matrix;
            }
        }

        /// <summary>
        /// The clone gets a new Do-based placement with the same form, graphic state, content and
        /// page. Its element collection is the same reference as this one's, not a copy, and its
        /// temporary operator list stays null.
        /// </summary>
        internal override GraphicElement CloneWithParent(XFormPlacement newParent)
        {
            XFormPlacement temp = new XFormPlacement(XForm, GetDoOperator(), _graphicState, _currentContent, _page);
            temp.Parent = newParent;
            temp.SetElements(_elements);
            return temp;
        }

        /// <summary>
        /// Adds XForm placement applying to page in PDF.
        /// </summary>
        /// <param name="destination">Destination page for adding.</param>
        public override void AddOnPage(Page destination)
        {
            var tempOps = new List<Operator>();
            // The form is registered as a resource on the destination page. The operator returned
            // from that call is the one written, and it is combined with this placement's graphic
            // state and parent in AddToPage.
            Operator op = ArtifactWriter.AddXFormResourceToPage(destination, GetDoOperator(), _graphicState, null);
            tempOps.Add(op);
            ArtifactWriter.AddToPage(destination, _graphicState, Parent, tempOps);
        }

        protected override void GetInitialPoint(out double x, out double y)
        {
            // The start point is the lower-left corner of the form's BBox in form space, before
            // the placement matrix is applied.
            x = XForm.BBox.LLX;
            y = XForm.BBox.LLY;
        }
    }
}
