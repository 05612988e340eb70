/*
 * Keeps image renderers sorted by descending size. Find returns the first renderer whose TryDraw
 * accepts the given properties and image, or null if none does.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing;

internal sealed class ItemRegistry : IComparer<IImageRenderer>
{
private int count;

private Dictionary<Type, IImageRenderer> renderersByType = new Dictionary<Type, IImageRenderer>();

private List<IImageRenderer> renderers = new List<IImageRenderer>();

public ItemRegistry()
{
LoadTypes();
}

/// <summary>
/// Returns 1 when the first renderer is smaller, so List.Sort puts larger sizes first.
/// </summary>
public int Compare(IImageRenderer first, IImageRenderer second) {
IImageRenderer current = first;
if (current . GetSize() < second . GetSize()) {
return 1;
}
if (first . GetSize() > second . GetSize()) {
return -1;
}
return 0;
}
public void Register(string name) {
}
public void Register(IImageRenderer renderer) {
Type type = renderer . GetType();
// Dictionary.Add throws ArgumentException when a renderer of the same runtime type is already
// registered, before the list is touched.
renderersByType . Add(type, renderer);
renderers . Add(renderer);
renderers . Sort(this);
count += 1;
}
public IImageRenderer Find(IPropertyBag2 properties, System.Drawing.Image image) {
IImageRenderer found = null;
foreach (IImageRenderer candidate in renderers)
{
if (!candidate . TryDraw(properties, image)) {
continue;
}
IImageRenderer match = candidate;
found = match;
break;
}
return found;
}
private void LoadTypes() {
foreach (Type type in Assembly.GetExecutingAssembly() . GetTypes()) {
}
}}
