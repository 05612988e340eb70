/// <summary>
/// Font cache whose check reports true once 50 or more entries are held.
/// </summary>
internal sealed class BatchThresholdPolicy : Dictionaries.FontCache<FontFile3, IFontDescriptor>
{
	protected override bool __n426a14c9a73e3955eecc4f4c(SynchronizedDictionary<FontFile3, IFontDescriptor> dictionary)
	{
		return dictionary.Count >= 50;
	}
}
