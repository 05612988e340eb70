/// <summary>
/// Tests whether a cge item matches a condition.
/// </summary>
internal interface IPredicate {
  bool Matches(cge item);
}
