/*
 * COM-visible interface whose one member, exposed to scripts as setTransform, sets the transform
 * from an ITransformSpec.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Definition]
[ComponentVersion(AttributeTarget.Public)]
internal interface ICanvasTransform
{
    [ApiName("setTransform")]
    void SetTransform(ITransformSpec transform);
}
