/*
 * Holds a certificate and its own copy of the entry list and answers queries over it: whether
 * every entry is empty, and read-only snapshots of all entries, the non-empty ones, or those whose
 * target reports status 2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class SignatureSet
{
	private readonly IDisplayNames certificate;

	private readonly List<ElementBinding> entries;

	internal SignatureSet(IDisplayNames certificate, IList<ElementBinding> entries)
	{
		// Copying means later changes to the caller's list don't reach this set.
		this.entries = new List<ElementBinding>(entries);
		this.certificate = certificate;
	}

	/// <summary>
	/// Also true for an empty list, since All over no entries succeeds.
	/// </summary>
	public bool AllValid()
	{
		return entries.All((ElementBinding entry) => entry.IsEmpty);
	}

	public IDisplayNames GetCertificate()
	{
		return certificate;
	}

	public IList<IPropertyBag2> AllEntries()
	{
		return entries.Select((ElementBinding entry) => (IPropertyBag2)entry).ToList().AsReadOnly();
	}

	public IList<IPropertyBag2> ValidEntries()
	{
		return entries.Where((ElementBinding entry) => !entry.IsEmpty).Select((ElementBinding entry) => (IPropertyBag2)entry).ToList()
			.AsReadOnly();
	}

	public IList<IPropertyBag2> ActiveEntries()
	{
		return entries.Where((ElementBinding entry) => entry.Target != null)
			.Where((ElementBinding entry) => entry.Target.GetStatus() == 2)
			.Select((ElementBinding entry) => (IPropertyBag2)entry)
			.ToList()
			.AsReadOnly();
	}
}
