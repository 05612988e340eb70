/// <summary>
/// Markup node adding a name setter and a read-write IsReady flag.
/// </summary>
internal interface ISizedElement : IMarkup, INode
{void SetName(string p0);
	bool IsReady { get; set; }
}
