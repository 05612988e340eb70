/// <summary>
/// Maps one name string to another.
/// </summary>
internal interface INameTransform {
  string Transform(string name);
}
