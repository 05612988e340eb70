/// <summary>
/// Opens a disposable group scope by passing the items, the source and the index, paired with an
/// empty string, to xlq.gayn.
/// </summary>
internal static class GroupScopeHost {
	internal static class GroupScopes
	{
		public static global::System.IDisposable BeginGroup(global::System.Collections.Generic.List<gnd> items, bmz source, int index)
		{
			return global::xlq.gayn(items, source, new global::System.Tuple<int, string>(index, string.Empty));
		}
	}
}
