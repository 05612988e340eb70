/// <summary>
/// Three ways to apply a StyleSheet: Apply, Apply2 and Apply3.
/// </summary>
internal interface IStyleApplier
{
	void Apply2(StyleSheet p0);

	void Apply3(StyleSheet p0);

	void Apply(StyleSheet p0);
}
