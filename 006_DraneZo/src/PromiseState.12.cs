/// <summary>
/// Three states numbered 0 to 2, with Pending as the default 0.
/// </summary>
internal enum PromiseState
{
  Pending,
  Fulfilled,
  Rejected,
}
