/// <summary>
/// Overrides GetDescriptor to return one fixed string looked up in StringTable5 by key.
/// </summary>
sealed class DescriptorProvider4 : CompareOptions2 {
	public override string GetDescriptor()
	{
		return StringTable5.Lookup(-843744452);
	}

}
