/// <summary>
/// Factory whose Create returns an IPropertyAccessor.
/// </summary>
internal interface IFactory2 {
  IPropertyAccessor Create();
}
