/// <summary>
/// Builds two arrays of groups from jagged double arrays. Each inner array is read as consecutive
/// pairs and a trailing odd value is dropped, so {1, 2, 3, 4, 5} yields (1, 2) and (3, 4). The
/// first input makes ScrollAnimator items and the second makes Segment2 items. IsWithinBounds and
/// ConstrainOffset scan the first groups and then the second, and the first item whose bounds hold
/// the value decides the answer. If none match, they return false or the value unchanged. The
/// getters return the stored arrays themselves.
/// </summary>
internal sealed class PathCollection2 : INumericRange, Annotation3
{
	private NodeList3[] firstGroups;

	private NodeList3[] secondGroups;

	public PathCollection2(double[][] first, double[][] second)
	{
		this.firstGroups = new NodeList3[first.Length];
		this.secondGroups = new NodeList3[second.Length];
		for (int i = 0; i < first.Length; i++)
		{
			this.firstGroups[i] = new NodeList3();
			for (int j = 0; j < first[i].Length - 1; j += 2)
			{
				this.firstGroups[i].Add(new ScrollAnimator(first[i][j], first[i][j + 1]));
			}
		}
		for (int k = 0; k < second.Length; k++)
		{
			this.secondGroups[k] = new NodeList3();
			for (int l = 0; l < second[k].Length - 1; l += 2)
			{
				this.secondGroups[k].Add(new Segment2(second[k][l], second[k][l + 1]));
			}
		}
	}

	public NodeList3[] GetFirstGroups()
	{
		return this.firstGroups;
	}

	public NodeList3[] GetSecondGroups()
	{
		return this.secondGroups;
	}

	public bool IsWithinBounds(double value)
	{
		foreach (NodeList3 group in this.firstGroups)
		{
			foreach (ScrollAnimator item in group)
			{
				if (item.IsWithinBounds(value))
				{
					return true;
				}
			}
		}
		foreach (NodeList3 group2 in this.secondGroups)
		{
			foreach (ScrollAnimator item2 in group2)
			{
				if (item2.IsWithinBounds(value))
				{
					return true;
				}
			}
		}
		return false;
	}

	public double ConstrainOffset(double value)
	{
		foreach (NodeList3 group in this.firstGroups)
		{
			foreach (ScrollAnimator item in group)
			{
				if (item.IsWithinBounds(value))
				{
					return item.ConstrainOffset(value);
				}
			}
		}
		foreach (NodeList3 group2 in this.secondGroups)
		{
			foreach (ScrollAnimator item2 in group2)
			{
				if (item2.IsWithinBounds(value))
				{
					return item2.ConstrainOffset(value);
				}
			}
		}
		return value;
	}
}
