using System.Collections.Generic;

/// <summary>
/// Collects text fragments in order, as a validator that is never valid and has no result.
/// </summary>
internal sealed class ImageElement : Validator
{
    private readonly List<TextFragmentBase> items = new System.Collections.Generic.List<TextFragmentBase>();

    /// <summary>
    /// The list is returned behind a read-only interface, so callers see later AddItem calls.
    /// </summary>
    public IReadOnlyList<TextFragmentBase> AsReadOnly() => items;
    public void AddItem(TextFragmentBase item) => items.Add(item);

    public override bool IsValid() => false;
    public override TextPath GetResult() => null;
}
