using System.Collections.Generic;

/// <summary>
/// A value with a stack of saved values.
/// </summary>
internal sealed class ValueHistory
{
    /// <summary>
    /// The current value.
    /// </summary>
    private int value;

    /// <summary>
    /// The saved values.
    /// </summary>
    private Stack<int> history;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueHistory"/> class.
    /// </summary>
    public ValueHistory(int index)
    {
        this.value = index;
        // The history starts empty, so calling Restore before any Save throws, because Pop fails
        // on an empty stack.
        this.history = new Stack<int>();
    }

    /// <summary>
    /// Gets the current value.
    /// </summary>
    /// <value>The current value.</value>
    public int GetValue()
    {
        return this.value;
    }

    /// <summary>
    /// Sets the current value.
    /// </summary>
    /// <value>The current value.</value>
    public void SetValue(int value)
    {
        this.value = value;
    }

    /// <summary>
    /// Saves the current value.
    /// </summary>
    public void Save()
    {
        this.history.Push(this.value);
    }

    /// <summary>
    /// Restores the last saved value.
    /// </summary>
    public void Restore()
    {
        // Each Restore undoes the most recent Save.
        this.value = this.history.Pop();
    }

    /// <summary>
    /// Convert a <see cref="ValueHistory"/> to a <see cref="string"/>.
    /// </summary>
    /// <returns>The string representation of the current value.</returns>
    public override string ToString()
    {
        return this.value.ToString();
    }

    /// <summary>
    /// Gets the saved values.
    /// </summary>
    /// <returns>The saved values.</returns>
    public int[] GetHistory()
    {
        // The array runs from the latest save to the oldest, since a stack enumerates from the
        // top.
        return this.history.ToArray();
    }
}
