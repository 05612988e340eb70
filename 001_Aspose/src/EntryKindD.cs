/*
 * A bullet format whose kind is always the ArabicPeriod auto-number scheme.
 */
using System.Runtime.CompilerServices;

internal sealed class EntryKindD : BulletFormat
{
	public EntryKindD()
	{
	}

	[SpecialName]
	internal override AutoNumberScheme Kind()
	{
		return AutoNumberScheme.ArabicPeriod;
	}
}
