/// <summary>
/// Sets the color at an index together with a float position, as for a gradient stop.
/// </summary>
internal interface IColorSetter {
    void SetColorAt(int index, System.Drawing.Color color, float position);
}
