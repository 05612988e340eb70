/// <summary>
/// Flag set that captures a snapshot from four booleans, can be reset, applies a FlagSource, tries
/// to load from a dictionary of source values, and reports several boolean states.
/// </summary>
internal interface IFlagSet

{
	FlagSnapshot Capture(bool first, bool second, bool third, bool fourth);

	void Reset();

	bool IsSet();

	bool IsLocked();

	bool IsEmpty();

	void Apply(FlagSource source);

	bool TryLoad(System.Collections.Generic.Dictionary<string, SourceValue> values);

	bool IsReadOnly();

	bool IsValid();

}
