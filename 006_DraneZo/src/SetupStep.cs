/// <summary>
/// A step declaring one ActionTypeBase argument. When run, it processes the ConfigSection peeked
/// from session state, reads an int n from the stack, and gives the shared template new zero-filled
/// start, end and count arrays of length n.
/// </summary>
[global::System.Serializable]
internal sealed class SetupStep : global::BinaryRecord6
{
	private bool _PreProcessed;
	public SetupStep()
	{
		if (!this._PreProcessed)
		{
			InitializeArgumentTypes();
			this._PreProcessed = true;
		}
	}
	private void InitializeArgumentTypes()
	{
		ArgumentTypes = new global::System.Type[] {
			typeof(ActionTypeBase)
		};
	}
	public override string GetStepName()
	{
		return "B";
	}
	public override bool ThrowUnsupported(global::EvalStack output)
	{
		ConfigSection pc = (ConfigSection)output.GetSessionState().Peek2();
		ProcessRecord(pc);
		int num = output.PeekAsIntValue().GetInt();
		global::BinaryRecord6.Template.StartIndices = new int[num];
		global::BinaryRecord6.Template.EndIndices = new int[num];
		global::BinaryRecord6.Template.Counts = new int[num];
		return true;
	}
}
