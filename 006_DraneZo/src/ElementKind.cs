/// <summary>
/// Three-way element classification: Any, Block or Flow. Any is the zero value and so is the
/// default.
/// </summary>
internal enum ElementKind
{
  Any,
  Block,
  Flow,
}
