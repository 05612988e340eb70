/// <summary>
/// Resolve picks a name for the resource. It starts from "PCLLoadLinkableResource" and uses the
/// resource id when StreamCopier.bequ accepts the root path key with the wrapped id. For
/// "TextResourceID" it takes a style value instead. Attach does nothing.
/// </summary>
internal sealed class FilePathResolver : ResourceBase
{
	private string rootPathKey = "PCLLoadLinkableResource.root_pcl_path";

	public FilePathResolver(string resourceId, ActionBase3 action)
	{
		ancq = resourceId;
		anco = action;
		ancp = "PCLLoadLinkableResource";
		anct = true;
		ancv = false;
	}

	public override void Resolve()
	{
		ancr = ancp;
		if (StreamCopier.bequ(rootPathKey, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
		{
			ancr = ancq;
		}
		if (ancq.Equals("TextResourceID"))
		{
			ancr = DocumentLoader2.GetStyleValue(anco.bnfe, "PCLTextResource");
		}
	}

	public override void Attach(ActionBase3 action)
	{
	}
}
