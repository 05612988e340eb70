/*
 * Applies the context's OptionalValue2 to the handler's clhd() target. When cceb() holds, ccdz()
 * goes to cafd. Otherwise ccea() goes to cafd through ColorPalette4 under Indexed mode, or to caeq
 * unchanged.
 */
using DraneZo;

internal sealed class ValueApplier : GuardedOperation
{
    protected override void Execute() 
    {
        var value = this.GetContext() as OptionalValue2;
        if(value.cceb()) {
            this.GetCurrentHandler().clhd().cafd(value.ccdz());
        } else {
            PropertyValue mode;
            if (this.GetCurrentHandler().clhu(PropertyKey3.ColorMode, out mode) && mode == PropertyValue.Indexed) {
                this.GetCurrentHandler().clhd().cafd(ColorPalette4.GetColor(value.ccea()));
            } else {
                this.GetCurrentHandler().clhd().caeq(value.ccea());
            }
        }
    }
}
