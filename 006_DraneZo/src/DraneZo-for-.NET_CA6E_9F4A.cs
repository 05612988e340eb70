/// <summary>
/// Declares a name provider, a colour-like interface, a colour data-type enum and a font lookup
/// keyed by string. The colour-like interface has get/set pairs for red, green, blue, alpha, hue,
/// saturation, brightness and weight, along with a lock flag, an index, a key and a Scale method
/// that returns an IFloatAdjustable. The enum covers signed and unsigned 8- and 16-bit kinds.
/// </summary>
internal interface INameProvider2
{
    string GetName();
}
internal interface IFloatAdjustable
{
    IFloatAdjustable Scale(float param0);
    int GetIndex();
    string GetKey();
    float GetRed();
    void SetRed(float param0);
    float GetGreen();
    void SetGreen(float param0);
    float GetBlue();
    void SetBlue(float param0);
    float GetAlpha();
    void SetAlpha(float param0);
    float GetHue();
    void SetHue(float param0);
    float GetSaturation();
    void SetSaturation(float param0);
    float GetBrightness();
    void SetBrightness(float param0);
    float GetWeight();
    void SetWeight(float param0);
    bool IsLocked();
    void SetLocked(bool param0);
}
internal enum ColorDataType : int
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}
internal interface IResourceLookup
{
    FontDescriptor Lookup(string param0);
}
