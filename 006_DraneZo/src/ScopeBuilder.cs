/*
 * Collects text fragments, nested scopes and deferred fragments for one owner path. The builder is
 * valid only when the owner is a TextPath. The getters return the live lists through read-only
 * views.
 */
using System.Collections.Generic;

internal sealed class ScopeBuilder : Validator
{
	private readonly List<TextFragmentBase> items;

	private readonly List<TreeNode13> scopes;

	private readonly List<TextFragmentBase> deferred;

	public readonly TextPathBase Owner;

	public IReadOnlyList<TextFragmentBase> GetItems()
	{
		return items;
	}

	public IReadOnlyList<TreeNode13> GetScopes()
	{
		return scopes;
	}

	public IReadOnlyList<TextFragmentBase> GetDeferred()
	{
		return deferred;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsValid()
	{
		return Owner is TextPath;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override TextPath GetResult()
	{
		return Owner as TextPath;
	}

	public ScopeBuilder(TextPathBase owner)
	{
		items = new List<TextFragmentBase>();
		scopes = new List<TreeNode13>();
		deferred = new List<TextFragmentBase>();
		Owner = owner;
	}

	public void AddItem(TextFragmentBase item)
	{
		items.Add(item);
	}

	/// <summary>
	/// Each new scope is linked to what comes before it: the last child of the previous scope, or
	/// that scope's parent if it has no children yet. The first scope gets no link.
	/// </summary>
	public TreeNode13 PushScope(int level)
	{
		TreeNode13 scope = new TreeNode13(level, this);
		if (scopes.Count != 0)
		{
			TreeNode13 previous = scopes[scopes.Count - 1];
			Fragment preview = ((previous.GetChildren().Count > 0) ? previous.GetChildren()[previous.GetChildren().Count - 1] : previous.GetParent());
			scope.SetPreceding(preview);
		}
		scopes.Add(scope);
		return scope;
	}

	public void AddDeferred(TextFragmentBase item)
	{
		deferred.Add(item);
	}
}
