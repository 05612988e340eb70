using System;

/// <summary>
/// Attribute class that carries no data.
/// </summary>
[Marker]
internal sealed class MarkerAttribute : Attribute
{

    /// <summary>
    /// Initializes a new instance of the <see cref="MarkerAttribute" /> class.
    /// </summary>
    public MarkerAttribute()
    {
    }
}
