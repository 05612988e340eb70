/// <summary>
/// Resets the session state of the evaluation stack and returns true.
/// </summary>
[System.Serializable]
internal sealed class NoOpFunction : RuleSetProvider
{
	public override string __n172f7ab4e214864383e712b5()
	{
		return StringTable5.Lookup(-845031800);
	}

	public override bool ThrowNotSupported(EvalStack engine)
	{
		engine.GetSessionState().Reset2();
		return true;
	}
}
