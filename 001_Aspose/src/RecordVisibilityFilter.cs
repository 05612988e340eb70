/*
 * Answers the base class's IsExcluded checks for tree nodes and formula cells, driven by three
 * flags fixed at construction.
 */
using Aspose.Cells;

internal sealed class RecordVisibilityFilter : CellSearchBase
{
	private readonly bool excludeFlaggedNodes;

	private readonly bool excludeFirstCondition;

	private readonly bool excludeSecondCondition;

	internal RecordVisibilityFilter(EvalContext3 context, IContentMutator mutator, bool flaggedNodes, bool firstCondition, bool secondCondition)
		: base(context, mutator)
	{
		excludeFlaggedNodes = flaggedNodes;
		excludeFirstCondition = firstCondition;
		excludeSecondCondition = secondCondition;
	}

	/// <summary>
	/// A node is excluded only when the flag is set and BorderStyles.IsHidden accepts its flags.
	/// </summary>
	protected override bool IsExcluded(TreeNode node)
	{
		if (excludeFlaggedNodes)
		{
			return BorderStyles.IsHidden(node.GetFlags());
		}
		return false;
	}

	/// <summary>
	/// A cell is resolved against Context before either condition is tested. With both flags set,
	/// it is excluded if it matches either condition, and the first condition is checked first and
	/// short-circuits.
	/// </summary>
	protected override bool IsExcluded(FormulaCell cell)
	{
		if (excludeFirstCondition)
		{
			if (!cell.IsResolved())
			{
				cell.Resolve(Context);
			}
			if (cell.MatchesFirstCondition())
			{
				return true;
			}
			if (excludeSecondCondition)
			{
				return cell.MatchesSecondCondition();
			}
			return false;
		}
		if (excludeSecondCondition)
		{
			if (!cell.IsResolved())
			{
				cell.Resolve(Context);
			}
			return cell.MatchesSecondCondition();
		}
		return false;
	}
}
