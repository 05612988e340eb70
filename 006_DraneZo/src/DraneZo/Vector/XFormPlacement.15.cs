/*
 * Represents one placement of a form, built through the nested builder. Create returns a builder
 * that constructs the placement, SetParent, WithElements and WithOperators fill it in, and Build
 * replaces a still-null element collection or operator list with an empty one. The _matrix field
 * combines the graphic state matrix with the form's own matrix and is recomputed whenever Position
 * is set, so Rectangle, which maps the form's BBox through it, follows moves. The Do operator is
 * passed to the base as the sole item of its operator list.
 */
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Vector;

public sealed class XFormPlacement : GraphicElement
{
    /// <summary>
    /// Null until the builder sets it; Build guarantees a non-null collection.
    /// </summary>
    private GraphicElementCollection _elements;
    private readonly XForm           _xForm;
    private List<Operator> _formOperators;

    private XFormPlacement(
        XForm       xForm,
        Do          @do,
        GraphicState     graphicState,
        OperatorCollection operators,
        Page        page)
        : base(new List<Operator>() { @do }, graphicState, operators, page)
    {
        // This must come before the next line, because the XForm property reads _xForm and would
        // otherwise be null there.
        _xForm = xForm;
        // If the form has no matrix of its own, the state matrix is used unchanged; otherwise the
        // two are combined through haqk.
        _matrix = XForm.Matrix != null ? graphicState.Matrix.haqk(XForm.Matrix) : graphicState.Matrix;
    }

    internal static XFormPlacementBuilder Create(XForm xForm, Do @do, GraphicState graphicState, OperatorCollection operators, Page page)
    {
        return new XFormPlacementBuilder(xForm, @do, graphicState, operators, page);
    }

    internal sealed class XFormPlacementBuilder
    {
        private readonly XFormPlacement _placement;

        internal XFormPlacementBuilder(XForm xForm, Do @do, GraphicState graphicState, OperatorCollection operators, Page page)
        {
            // Each builder call mutates this one instance and returns the builder for chaining;
            // Build hands out the same instance.
            _placement = new XFormPlacement(xForm, @do, graphicState, operators, page);
        }

        internal XFormPlacementBuilder SetParent(XFormPlacement parent)
        {
            _placement.Parent = parent;
            return this;
        }

        internal XFormPlacementBuilder WithElements(GraphicElementCollection elements, bool clone)
        {
            // With clone set, each element is copied with this placement as parent; otherwise the
            // caller's collection is shared as is.
            if (clone)
            {
                _placement.SetElements(CloneElements(elements, _placement));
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

        internal XFormPlacement Build()
        {
            // For example, WithElements(null, true) leaves Elements null because CloneElements
            // returns null, so this line installs an empty collection.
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

        private static GraphicElementCollection CloneElements(GraphicElementCollection elements, XFormPlacement parent)
        {
            if (elements == null)
            {
                return null;
            }

            var list = elements.heaa();
            var list2 = new List<GraphicElement>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                // Each copy is made against the new placement, so the copied elements point at it
                // as their parent.
                list2.Add(list[i].__ne4c434b59a5a2f4b9defed18(parent));
            }

            return new GraphicElementCollection(list2);
        }
    }

    public string Name => GetDoOperator().Name;
    public XForm  XForm => _xForm;

    public GraphicElementCollection Elements => _elements;

    internal void SetElements(GraphicElementCollection elements)
    {
        _elements = elements;
    }

    internal List<Operator> GetOperators()
    {
        return _formOperators;
    }

    private void SetOperators(List<Operator> operators)
    {
        _formOperators = operators;
    }

    internal Do GetDoOperator()
    {
        // The 'as' cast yields null when the first operator is not a Do.
        return _operators[0] as Do;
    }

    public override Rectangle Rectangle => _matrix.Transform(XForm.BBox);

    public override Point Position
    {
        set
        {
            base.Position = value;
            // This uses the same formula as the constructor, but reads the matrix from hdzp()
            // after the base setter has run.
            _matrix = XForm.Matrix != null ? hdzp().Matrix.haqk(XForm.Matrix) : hdzp().Matrix;
        }
    }

    internal override GraphicElement __ne4c434b59a5a2f4b9defed18(XFormPlacement parent)
    {
        var form = XForm;
        var @do = GetDoOperator();
        // The copy reuses this placement's form, Do operator, state, current content and page;
        // only the parent comes from the argument.
        var placement = new XFormPlacement(form, @do, _graphicState, _currentContent, _page)
        {
            Parent = parent
        };
        // The element collection reference is shared, not cloned again.
        placement.SetElements(_elements);
        return placement;
    }

    public override void AddOnPage(Page destination)
    {
        var list = new List<Operator>();
        // A one-item operator list is built from cjac for the destination and passed to cizw
        // together with Parent.
        var item = OperatorFactory.cjac(destination, GetDoOperator(), _graphicState, null);
        list.Add(item);
        OperatorFactory.cizw(destination, _graphicState, Parent, list);
    }

    protected override void GetInitialPoint(out double x, out double y)
    {
        // This is the lower-left corner of the form's BBox before the matrix is applied.
        x = XForm.BBox.LLX;
        y = XForm.BBox.LLY;
    }
}
