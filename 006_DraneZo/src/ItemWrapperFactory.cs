/// <summary>
/// Single shared factory whose Wrap hook builds a fresh TreeNode3 for every LayoutKey it is given.
/// </summary>
internal sealed class ItemWrapperFactory : agj<LayoutKey, TreeNode3>
{
	private static readonly ItemWrapperFactory instance = new ItemWrapperFactory();

	internal static ItemWrapperFactory GetInstance()
	{
		return instance;
	}

	protected override TreeNode3 Wrap(LayoutKey key)
	{
		return new TreeNode3(key);
	}
}
