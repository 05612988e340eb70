/// <summary>
/// None is zero, so default-initialised values are not aliased.
/// </summary>
internal enum AliasMode
{
None,
Aliased
} // END enum
