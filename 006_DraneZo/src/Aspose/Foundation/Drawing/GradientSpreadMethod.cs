/*
 * Chooses how a gradient continues past its ends: pad, repeat or reflect.
 */
namespace Aspose.Foundation.Drawing
{
  internal enum GradientSpreadMethod
  {
    Pad,
    Repeat,
    Reflect,
  }
}
