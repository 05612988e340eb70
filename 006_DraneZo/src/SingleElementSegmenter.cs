using System;

/// <summary>
/// Effect that passes the element through unchanged.
/// </summary>
internal sealed class SingleElementSegmenter : FilterEffectBase
{
    #region Public methods

    /// <summary>
    /// Returns the element as the only result.
    /// </summary>
    /// <param name="tintValue">Tint value.</param>
    /// <param name="color">Element.</param>
    /// <returns>Array holding the element.</returns>
    public override DrawableElement[] Apply(float tintValue, DrawableElement color)
    {
        // The tint value is ignored; the same element is returned as a one-item array.
        return new DrawableElement[] { color };
    }

    #endregion
}
