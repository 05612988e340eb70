/// <summary>
/// Exposes a float through a getter and setter, plus cursor and path-canvas operations.
/// </summary>
internal interface IAnimationTrack
{
    IByteCursor GetLabelsFromRouter();

    float GetClient_values();

    void SetAcceptedValues(float left);

    void SetFields(IPathCanvas vertices, float combine, float x);
}
