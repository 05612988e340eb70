/*
 * COM-visible holder for a render state and a layout state, each with a getter and a setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Public)]
internal interface IRenderContext
{
    IRenderState GetRenderState();
    void SetRenderState(IRenderState state);
    ILayoutState GetLayout();
    void SetLayout(ILayoutState layout);
}
