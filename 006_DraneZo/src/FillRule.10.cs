/// <summary>
/// Fill rule choices, Alternate (1) or Winding (2); no member has the value zero, so
/// default(FillRule) names neither rule.
/// </summary>
internal enum FillRule
{
	Alternate = 1,
	Winding = 2
}
