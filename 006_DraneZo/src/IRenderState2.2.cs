/// <summary>
/// Exposes the render state's brush, clip and transform objects.
/// </summary>
internal interface IRenderState2 {
  PageInfo2 GetBrush();
  SourceNode GetClip();
  ResolveArguments GetTransform();
}
