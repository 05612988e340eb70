using GalnoRas.Metadata.Common;
#pragma warning disable
/// <summary>
/// Represents a node with a single value.
/// </summary>
/// <typeparam name="T">The type of the value.</typeparam>
/// <seealso cref="ILabelProvider" />
/// <seealso cref="TreeNode3" />
internal abstract class ValueHolder<T> : TreeNode3, ILabelProvider
{
    /// <summary>
    /// The value.
    /// </summary>
    private T value;

    /// <summary>
    /// Returns the name of the type.
    /// </summary>
    /// <returns>The type name.</returns>
    public abstract string GetTypeName();

    /// <summary>
    /// Gets the value.
    /// </summary>
    public T GetValue() => value;
    /// <summary>
    /// Sets the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetValue(T value) => this.value = value;
}
