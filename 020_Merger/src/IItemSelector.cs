using System.Collections.Generic;

/// <summary>
/// Represents selector of an item
/// </summary>
internal interface IItemSelector
{
    /// <summary>
    /// Selects an item from the list
    /// </summary>
    /// <param name="items">Items</param>
    /// <param name="options">Render options</param>
    /// <returns>Selected item</returns>
    LoadSettings SelectItem(List<LoadSettings> items, RenderOptions options);
}
