using System.Drawing.Drawing2D;

/// <summary>
/// Класс содержащий цевета и их позиции, необходимые для создания LinearGradient
/// </summary>
/// <remarks>
/// Класс является обёрткой над классом библиотеки System.Drawing ColorBlend
/// </remarks>
internal sealed class ColorBlendWrapper
{
    #region Поля

    private ColorBlend _colorBlend;

    #endregion

    #region Конструкторы

    /// <summary>
    /// Конструктор по объекту ColorBlend
    /// </summary>
    internal ColorBlendWrapper(ColorBlend cb)
    {
        // The given instance is wrapped without copying, so changes made through either the
        // wrapper or the original are visible to both.
        _colorBlend = cb;
    }
        
    /// <summary>
    /// Конструктор по умолчанию
    /// </summary>
    public ColorBlendWrapper()
    {
        _colorBlend = new ColorBlend();
    }

    /// <summary>
    /// Конструктор по размеру
    /// </summary>
    public ColorBlendWrapper(int count)
    {
        // ColorBlend(count) allocates Colors and Positions arrays of that length.
        _colorBlend = new ColorBlend(count);
    }
    #endregion

    #region Методы

    /// <summary>
    /// Метод, возвращающий объект ColorBlend
    /// </summary>
    internal ColorBlend GetColorBlend()
    {
        return _colorBlend;
    }

    /// <summary>
    /// Метод для установки/получения массива цветов. Цвета, используемые для градиента
    /// </summary>
    public DrawingColor[] GetColors()
    {
        // A new array of a different element type is built on each call, so editing it leaves the
        // blend unchanged. Use SetColors to change the colours.
        return ShapeConverter2.ToColorWrappers(_colorBlend.Colors);
    }

    public void SetColors(DrawingColor[] value)
    {
        _colorBlend.Colors = ShapeConverter2.ToColors(value);
    }
    /// <summary>
    /// Метод установки/получения массива значений позиций
    /// </summary>
    public float[] GetPositions()
    {
        // The blend's own array is returned. Positions must match Colors in length and run from
        // 0.0 to 1.0, or assigning the blend to a gradient brush throws.
        return _colorBlend.Positions;
    }

    public void SetPositions(float[] value)
    {
        _colorBlend.Positions = value;
    }

    #endregion
}
