/*
 * Orders LinkTarget objects by the integer that DiagramHelpers.ParseTrailingInt takes from each
 * Alias, in ascending order. Equal numbers compare as 0, and arguments of any other type make the
 * casts throw.
 */
using System.Collections;

internal sealed class NodeOrderComparer : System.Collections.IComparer
{
	public NodeOrderComparer() { }

	/// <param name="left"></param>
	/// <param name="right"></param>
	/// <returns></returns>
	int System.Collections.IComparer.Compare(object left, object right)
	{
		LinkTarget info = (LinkTarget)left;
		LinkTarget info2 = (LinkTarget)right;
        int num1 = DiagramHelpers.ParseTrailingInt(info.Alias);
        int num2 = DiagramHelpers.ParseTrailingInt(info2.Alias);

		if (num1 > num2)
		{
			return 1;
		}
		if (num2 > num1)
		{
			return -1;
		}
		return 0;
	}
}
