/// <summary>
/// An immutable pair of strings with value equality. Two pairs are equal when their left and right
/// strings match ordinally, with null matching null.
/// </summary>
internal sealed class NamePair4
{
	private readonly string left;

	private readonly string right;

	public NamePair4(string left, string right)
	{
		this.left = left;
		this.right = right;
	}

	internal string GetLeft()
	{
		return left;
	}

	internal string GetRight()
	{
		return right;
	}

	public override bool Equals(object obj)
	{
		if ((object)this == obj)
		{
			return true;
		}
		NamePair4 other = (NamePair4)((obj is NamePair4) ? obj : null);
		if (other == null)
		{
			return false;
		}
		return string.Equals(left, other.left) && string.Equals(right, other.right);
	}

	public override int GetHashCode()
	{
		// Mixes both hashes and treats a null side as 0, so equal pairs always hash equally.
		return (391 ^ ((left != null) ? left.GetHashCode() : 0)) * 23 ^ ((right != null) ? right.GetHashCode() : 0);
	}
}
