using System.Drawing;

/// <summary>
/// Набор методов-расширений
/// </summary>
internal static class RotateFlipExtensions
{
    /// <summary>
    /// Метод-расширение для FlipRotation. Обеспечивает конверсию значения в RotateFlipType
    /// </summary>
    /// <param name="value">Родительский объект расширения</param>
    /// <returns>Конвертированное значение типа RotateFlipType</returns>
    internal static RotateFlipType ToRotateFlipType(this FlipRotation value)
    {
        // This is a plain numeric cast, so it relies on FlipRotation sharing RotateFlipType's
        // values. A value with no counterpart passes through unchanged instead of failing.
        return (RotateFlipType)value;
    }

    /// <summary>
    /// Метод-расширение для RotateFlipType. Обеспечивает конверсию значения в FlipRotation
    /// </summary>
    /// <param name="value">Родительский объект расширения</param>
    /// <returns>Конвертированное значение типа FlipRotation</returns>
    internal static FlipRotation ToRotateFlipKind(this RotateFlipType value)
    {
        // This is the same numeric cast in reverse, and an undefined value is likewise kept as it
        // is.
        return (FlipRotation)value;
    }
}
