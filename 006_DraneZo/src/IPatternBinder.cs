/// <summary>
/// Applies, removes or updates a pattern on a target, and all three calls take the same options
/// type.
/// </summary>
internal interface IPatternBinder
{
	void ApplyPattern(PatternTarget target, PatternOptions options);
	void RemovePattern(PatternTarget target, PatternOptions options);
	void UpdatePattern(PatternTarget target, PatternOptions options);
}
