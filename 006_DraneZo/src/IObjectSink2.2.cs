/// <summary>
/// Receives one object per Accept call.
/// </summary>
internal interface IObjectSink2 {
  void Accept(object value) ; 
}
