/// <summary>
/// A syntax node that holds a label and an enabled flag.
/// </summary>
internal sealed class LabeledNode : ChainItem
{
	/// <summary>
	/// The label text.
	/// </summary>
	private string label;

	/// <summary>
	/// Whether the node is enabled.
	/// </summary>
	private bool enabled;

	/// <summary>
	/// Creates a node with the specified label and flag between the given positions.
	/// </summary>
	/// <param name="label">The label text.</param>
	/// <param name="enabled">Whether the node is enabled.</param>
	/// <param name="start">The start position.</param>
	/// <param name="end">The end position.</param>
	public LabeledNode(string label, bool enabled, Triplet start, Triplet end)
		: base(start, end)
	{
		// Both setters are private, so the label and the flag cannot change after construction.
		SetLabel(label);
		SetEnabled(enabled);
	}

	/// <summary>
	/// Returns the label text.
	/// </summary>
	/// <returns>The label text.</returns>
	internal string GetLabel()
	{
		return label;
	}

	/// <summary>
	/// Sets the label text.
	/// </summary>
	/// <param name="value">The label text.</param>
	private void SetLabel(string value)
	{
		label = value;
	}

	/// <summary>
	/// Returns whether the node is enabled.
	/// </summary>
	/// <returns>True if the node is enabled; otherwise, false.</returns>
	internal bool IsEnabled()
	{
		return enabled;
	}

	/// <summary>
	/// Sets whether the node is enabled.
	/// </summary>
	/// <param name="value">Whether the node is enabled.</param>
	private void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// Returns the kind of this node.
	/// </summary>
	/// <returns>The node kind.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	internal override YamlEventType GetNodeKind()
	{
		// Every instance reports the Comment kind, whatever its label or flag.
		return YamlEventType.Comment;
	}

	/// <summary>
	/// Lets the visitor visit this node.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	public override void Accept(IVisitor4 visitor)
	{
		// The visitor picks its handling by this node's static type, so this override must stay in
		// this class.
		visitor.Visit(this);
	}

	/// <summary>
	/// Returns a text describing the node, its flag and its label.
	/// </summary>
	/// <returns>The description of the node.</returns>
	public override string ToString()
	{
		// Five pieces are joined in order: prefix, a flag-dependent word, separator, label and
		// suffix. A null label becomes empty text, because string.Concat treats null as empty.
		return string.Concat(new string[5]
		{
			StringTable5.Lookup(-844751017),
			IsEnabled() ? StringTable5.Lookup(-844186408) : StringTable5.Lookup(-844463244),
			StringTable5.Lookup(-843756650),
			GetLabel(),
			StringTable5.Lookup(-844753667)
		});
	}
}
