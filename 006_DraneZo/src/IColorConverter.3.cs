/// <summary>
/// Converts color-space data to a color, updates an existing color through ref, and reports whether
/// a color is already converted.
/// </summary>
internal interface IColorConverter
{
    bool TryConvert(IColorSpace info, IColorValue data, out IColor val);


    bool TryUpdate(IColorSpace info, IColorValue data, ref IColor val);


    bool TryConvert(IColorSpace info, object data, out IColor val);


    bool IsConverted(IColor val);
}
