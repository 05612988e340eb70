/*
 * Holds primary and secondary entry lists, and each setter replaces its whole list.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal interface IDualCollection
{
	IReadOnlyList<PrimaryEntry> GetPrimary();

	void SetPrimary(IReadOnlyList<PrimaryEntry> items);

	IReadOnlyList<SecondaryEntry> GetSecondary();

	void SetSecondary(IReadOnlyList<SecondaryEntry> items);
}
#pragma warning restore CS1591
