/*
 * Closing-element node that wraps another processor. Enumeration moves to the wrapped node via
 * NextSingle, visitors dispatch to their Visit overload, and WithWrapped gives an updated copy.
 */
using System.Runtime.CompilerServices;


internal sealed class WrappedNode3 : ProcessorBase

{

    private ProcessorBase klOldElement;

    public WrappedNode3(ProcessorBase klOldElement)

        : base(JsxNodeKind.ClosingElement)

    {

        SetWrapped(klOldElement);

    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]

    internal ProcessorBase GetWrapped()

    {

        return klOldElement;

    }

    private void SetWrapped(ProcessorBase klOldElement)

    {

        this.klOldElement = klOldElement;

    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]

    private static WrappedNode3 Create(ProcessorBase klOldElement)

    {

        return new WrappedNode3(klOldElement);

    }

    internal override ElementBase Accept(ref ExpressionContext.NodeEnumerator pBarFigure)

    {

        return pBarFigure.NextSingle(GetWrapped());

    }

    protected internal override object? __n8434553e4cedd6c23429b2a2(IVisitor visitor)

    {

        return visitor.Visit(this);

    }

    public WrappedNode3 WithWrapped(ProcessorBase klOldElement)

    {

        // Compared with ==, so passing the current wrapped node returns this instance and
        // allocates nothing; any other node yields a new WrappedNode3.
        if (klOldElement == GetWrapped())

        {

            return this;

        }

        return Create(klOldElement);

    }

}
