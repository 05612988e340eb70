/// <summary>
/// Two modes, None = 0 and Aliased = 1; None is the default value.
/// </summary>
internal enum AntialiasMode
{
  None,
  Aliased,
}
