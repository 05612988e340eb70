/// <summary>
/// Gives indexed read access to a list of metrics records.
/// </summary>
internal sealed class ItemStore3
{
	private StyleState3 root;
	private System.Collections.Generic.List<MetricsRecord> nodeList;
	public MetricsRecord GetItem(int i)
	{
		return nodeList[i];
	}
}
