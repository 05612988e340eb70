/// <summary>
/// Numeric value that can be read as an int or a double but set only as an int.
/// </summary>
internal interface INumericValue3 {
    int GetIntValue();
    void SetIntValue(int value);
    double GetDoubleValue();
}
