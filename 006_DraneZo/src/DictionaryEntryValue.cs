using System.Collections;

internal sealed class DictionaryEntryValue : EntryCollection
{

    #region Methods

    /// <summary>
    /// Gets the value of the current dictionary entry.
    /// </summary>
    /// <returns><see cref="System.Object"/> the value</returns>
    public object Value()
    {
        // Throws InvalidCastException if the enumerator does not implement IDictionaryEnumerator.
        return ((IDictionaryEnumerator)(object)this.GetEnumerator()).Value;
    }

    #endregion
}
