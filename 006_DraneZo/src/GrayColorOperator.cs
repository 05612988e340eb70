using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Gray color operator.
/// </summary>
internal sealed class GrayColorOperator : ColorOperatorBase {
    protected override void Apply(GraphicsState4 a) {
        IBufferOperations colorSpace = PdfObjectFactory.fqap(ColorSpaceKind4.DeviceGray);
        // The DeviceGray color space is set on the state before ccmk runs, so the collection it
        // builds uses that space.
        a.ebve().__nbacb9efea5ff1278733866ee().__n0a1d8f2117283ed6c22e7678(colorSpace);
        IAnnotationCollection2 c = ccmk(a.ebvh(), colorSpace);
        ccmm(c, colorSpace, a);
    }

    /// <summary>
    /// Creates the operator for this color.
    /// </summary>
    /// <param name="a">Operator argument.</param>
    /// <returns></returns>
    public override Operator CreateOperator(int a) {
        // Passes this instance, so the created operator refers back to its own color operator.
        return new SetGray(a, this);
    }
}
