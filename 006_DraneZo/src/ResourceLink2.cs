/// <summary>
/// Links an href to a report element and keeps four decoded type strings in knownTypes; both
/// overridden methods have empty bodies.
/// </summary>
internal sealed class ResourceLink2 : ModelBase {
	private string[] knownTypes = new string[] {
		StringDecoder2.GetString(1580722351),
		StringDecoder2.GetString(1580607752),
		StringDecoder2.GetString(1580607767),
		StringDecoder2.GetString(1580722336)
	};

	public ResourceLink2(string link, ReportElement element) {
		href = link;
		target = element;
	}

	public override void Resolve() {
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}
}
