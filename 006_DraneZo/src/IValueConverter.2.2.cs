using System;

/// <summary>
/// Accepts any object as input and produces ElementBounds.
/// </summary>
internal interface IValueConverter
{
    ElementBounds Convert(object value);
}
