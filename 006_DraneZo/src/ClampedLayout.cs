/*
 * Reports width and height straight from the content box, and after the base state is applied,
 * sets the shared timing level to zero when the timing count is not 9 and its slot is negative.
 */
#pragma warning disable
using System;
internal sealed class ClampedLayout : BoxModel , IDimensionProvider {
    private System.Int32 offset;
    public System.Int32 GetHeight () {
        return GetContentHeight ();
    }

    public System.Int32 GetWidth () {
        return GetContentWidth ();
    }

    public override void ApplyState ( ParseContext state ) {
        base.ApplyState ( state );
        if ( RenderHost.Timing.GetCount () != 9 ) {
            if ( ( ( ITimingValues )RenderHost.Timing ).GetSlot () < 0 ) {
                RenderHost.Timing.SetLevel ( 0 );
            }
        }
    }
}
#pragma warning restore
