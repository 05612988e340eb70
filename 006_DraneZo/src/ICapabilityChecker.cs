/// <summary>
/// Single yes-or-no query, IsSupported, answered by each implementing class.
/// </summary>
internal interface ICapabilityChecker
{
  bool IsSupported();
}
