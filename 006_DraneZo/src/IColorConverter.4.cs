/// <summary>
/// Turns a System.Drawing color and an opacity into a typed resource for a page, and can report a
/// size through the out-parameter Try pattern.
/// </summary>
internal interface IColorConverter
{
    ITypedResource ConvertColor(global::System.Drawing.Color color, IPageSource page, float opacity);

    bool TryGetSize(out global::System.Drawing.SizeF size);
}
