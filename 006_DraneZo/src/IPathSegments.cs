/// <summary>
/// Path segment data made up of commands, float values, weight and colour. ToPathString serialises
/// it with absolute, compact and precision options.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal interface IPathSegments {
    ColorSpace3 GetCommands();
    float[] GetValues();
    float GetWeight();
    RgbColor3 GetColor();
    string ToPathString(bool absolute, bool compact, int precision);
}
