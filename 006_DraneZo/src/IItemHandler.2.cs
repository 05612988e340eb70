/// <summary>
/// Handler overloaded for three item types, chosen at compile time by the argument's static type.
/// </summary>
internal interface IItemHandler {
  void Handle(slw item);
  void Handle(kko item);
  void Handle(kro.krp item);
}
