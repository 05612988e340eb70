/// <summary>
/// Tag and parent getters plus a replaceable list of gtr runs.
/// </summary>
internal interface IStyledNode
{object GetTag();
	object GetParent();
	System.Collections.Generic.IList<gtr> GetRuns();
	void SetRuns(System.Collections.Generic.IList<gtr> p0);
}
