/// <summary>
/// Contract with a single parameterless Finalize operation for implementers to supply.
/// </summary>
internal interface IFinalizable {
  void Finalize();
}
