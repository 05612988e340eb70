[System.Serializable]
internal sealed class FloatArrayHandler : ActionRegistry3
{
	public override string GetLabel() { return StringTable5.Lookup(-844987751); }

	/// <exclude/>
	public override bool Execute(EvalStack a)
	{
		// Pushes nothing for an empty color. Otherwise it pushes each normalized component in
		// order, and it returns true either way.
		if (!a.GetState().GetColor().IsEmpty)
		{
			float[] fl = ColorConvert.ToNormalizedRgb(a.GetState().GetColor());
			for (int i = 0; i < fl.Length; ++i)
				a.Push(fl[i]);
		}
		return true;
	}
}
