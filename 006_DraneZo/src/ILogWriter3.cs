/// <summary>
/// Extends IErrorSink with Log overloads that each take an object first and an IMeasurementInfo
/// transform last, varying in what comes between: alignment and DPI integers, one string parameter,
/// a left and right formula pair, and right-to-left and version flags. Log2 repeats the
/// formula-pair signature under another name, and Flush takes only the object.
/// </summary>
internal interface ILogWriter3 : IErrorSink
{
    void Log(object ID, int align_x, int align_y, int dpi_x, IMeasurementInfo transform);
    void Log(object PDA, IMeasurementInfo transform);
    void Log(object ID, string string_param, int align_x, int align_y, IMeasurementInfo transform);
    void Log(object ID, string string_param, int align, IMeasurementInfo transform);
    void Log(object ID, string string_param, int align, bool right_to_left, bool version_is_min, IMeasurementInfo transform);
    void Log(object ID, string leftFormula, string rightFormula, int align, bool right_to_left, bool version_is_min, IMeasurementInfo transform);
    void Log(object ID, string leftFormula, string rightFormula, IMeasurementInfo transform);
    void Log(object ID, string string_param, bool right_to_left, IMeasurementInfo transform);
    void Log(object ID, string string_param, IMeasurementInfo transform);
    void Log2(object ID, string leftFormula, string rightFormula, IMeasurementInfo transform);

    void Flush(object ID);
}
