/*
 * An operator that keeps a color space name with its operands. Both constructors append
 * ObjectFactory.ebme's object for that name to bcvi(). Apply gets a sample source from the
 * context, builds page content from it and passes both on to bcvk.
 */
using DraneZo;
using DraneZo.Operators;
using System.Collections.Generic;

internal sealed class AdvancedStrokeColorOperator : dfy
{
    private string colorSpace;

    public AdvancedStrokeColorOperator(IEnumerable<IDocumentNode> a, string b) : base(a, dzr.blia)
    {
        colorSpace = b;

        bcvi().Add(ObjectFactory.ebme(b));
    }

    public AdvancedStrokeColorOperator(double[] a, string b) : base(a, dzr.blia)
    {
        colorSpace = b;

        bcvi().Add(ObjectFactory.ebme(b));
    }

    protected override void Apply(Context a)
    {
        ISampleSource b = a.asao().__n915f2b5f56da8661d045a213().__n15c4cfbed877b51eaba6341b();
        IPageContent c = bcvj(a.asar(), b);
        bcvk(c, b, a);
    }

    /// <summary>
    /// The new operator receives both the integer and this instance.
    /// </summary>
    public override Operator CreateOperator(int a)
    {
        return new SetAdvancedColorStroke(a, this);
    }
}
