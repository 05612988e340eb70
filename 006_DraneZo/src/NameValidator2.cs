internal sealed partial class NameValidator2
{
	/// <summary>
	/// Fails only when the compound array is non-null and non-empty; a null or empty array passes
	/// with error set to null.
	/// </summary>
	public bool TryValidateName(PenSettings attrib, out RenderException error)
	{
		if (attrib.GetCompoundArray() != null && attrib.GetCompoundArray().Length > 0)
		{
			error = new RenderException(StringTable5.Lookup(-844391307));
			return false;
		}

		error = null;
		return true;
	}
}
