/// <summary>
/// Turns a ResolveInput into a zvo value.
/// </summary>
internal interface IConverter {
  zvo Convert(ResolveInput input);
}
