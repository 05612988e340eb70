/// <summary>
/// Returns a single string label for the implementing object.
/// </summary>
internal interface IHasLabel {
  string GetLabel ( ) ; 
}
