/// <summary>
/// Orders KeyPacketItem objects by their SortKey, and arguments of any other type fail the casts.
/// </summary>
internal sealed class HbmComparer : System.Collections.IComparer {
	
	int System.Collections.IComparer.Compare(object x, object y) {
		return ((KeyPacketItem)x).SortKey.CompareTo(((KeyPacketItem)y).SortKey);
	}
}
