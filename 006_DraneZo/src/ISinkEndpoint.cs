/// <summary>
/// Receives one affine matrix per Accept call.
/// </summary>
internal interface ISinkEndpoint {
  void Accept ( AffineMatrix matrix ) ; 
}
