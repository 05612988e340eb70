/*
 * Wrapper around a non-generic Hashtable field, which stays null until assigned.
 */
namespace DraneZo
{
	internal sealed class ObjectTable
	{
		public System.Collections.Hashtable Entries;
	}
}
