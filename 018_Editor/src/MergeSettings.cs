/// <summary>
/// Holds one merge mode, set by the constructor and replaceable later through SetMergeMode.
/// </summary>
internal sealed class MergeSettings
{
	MergeMode mergeMode;

	public MergeSettings(MergeMode mode)
	{
		SetMergeMode(mode);
	}

	internal MergeMode GetMergeMode()
	{
		return mergeMode;
	}

	internal void SetMergeMode(MergeMode mode)
	{
		mergeMode = mode;
	}

	internal enum MergeMode : byte
	{
		Prohibit,

		MergeDifferent,

		MergeLastWins
	}
}
