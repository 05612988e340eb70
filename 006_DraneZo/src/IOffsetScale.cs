/// <summary>
/// A disposable node with a float ratio and an offset made of two floats, both of which can be set.
/// </summary>
internal interface IOffsetScale : IContainerNode2, IInputSource, System.IDisposable
{
    float GetRatio();

    void SetRatio(float ratio);

    System.Tuple<float, float> GetOffset2();

    void SetOffset(System.Tuple<float, float> offset);
}
