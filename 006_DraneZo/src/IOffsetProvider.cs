/// <summary>
/// Output provider that also returns an array of integer offsets.
/// </summary>
internal interface IOffsetProvider : IOutputProvider {
  int[] GetOffsets() ; 
}
