/// <summary>
/// Value readable as Double or Int32, each with an overload that takes an nbz. It also has Width,
/// IsValid, GetKey and a Precision method that takes an int.
/// </summary>
internal interface INumericValue
{
    global::System.Double ToDouble();

    global::System.Double ToDouble(
        global::nbz p0);

    int Width();

    bool IsValid();

    int ToInt32();

    int ToInt32(
        global::nbz p0);

    void Precision(int p0);

    global::System.Int32 GetKey(
        );
}
