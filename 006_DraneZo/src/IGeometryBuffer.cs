/*
 * Disposable geometry store. Its segment, vertex and weight arrays can each be read and replaced
 * through getter and setter pairs.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IGeometryBuffer : IFrameView, ITypedResource, System.IDisposable {
  IFillColor[] GetSegments();
  void SetSegments(IFillColor[] segments);
  float[] GetVertices();
  void SetVertices(float[] vertices);
  float[] GetWeights();
  void SetWeights(float[] weights);
}
