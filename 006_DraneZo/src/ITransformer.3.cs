/*
 * Transforms a float array using a FloatPredicate and an IVectorMath helper.
 */
using System.ComponentModel.Design.Serialization;
using System.Runtime.Remoting;
using System.Runtime.Versioning;
using System.Security.Permissions;

#nullable disable
internal interface ITransformer
{
  void Transform(float[] p0, FloatPredicate p1, IVectorMath p2);
}
