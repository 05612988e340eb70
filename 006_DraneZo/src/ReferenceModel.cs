/// <summary>
/// Stores a referenced URI and a target ReportElement; both of its overrides do nothing.
/// </summary>
internal sealed class ReferenceModel : ModelBase
{
	public ReferenceModel(string referencedUri, ReportElement models)
	{
		this.referencedUri = referencedUri;
		target = models;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement model)
	{
	}

	public override void Complete()
	{
	}
}
