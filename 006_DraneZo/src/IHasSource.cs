/// <summary>
/// Returns a toggle state that serves as the object's source.
/// </summary>
internal interface IHasSource {
  IToggleState GetSource (             ) ; 
}
