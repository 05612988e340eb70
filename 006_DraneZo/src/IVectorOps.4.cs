/// <summary>
/// Vector helpers: Add returns a ddz, while Transform writes into a supplied result.
/// </summary>
internal interface IVectorOps {
  ddz Add(ddz left, ddz right);
  void Transform(ddz source, ddz matrix, ddz result);
}
