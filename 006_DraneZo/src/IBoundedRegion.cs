/*
 * COM-visible, disposable contract extending kgl, att and rhk that exposes a RectangleF bounds and
 * a float opacity, each through a getter and setter pair.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true), fjm(bhs.All)]
interface IBoundedRegion : kgl, att, rhk, System.IDisposable
{
    
    RectangleF GetBounds();
    
    void SetBounds(RectangleF p0);
    
    float GetOpacity();
    
    void SetOpacity(float p0);
}
