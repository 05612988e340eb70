/// <summary>
/// Updates from a transform state, with settable width and height and readable X, Y and Z.
/// </summary>
internal interface IPositionTracker2
{
    void Update(ITransformState state, ITransformer transformer);
    void SetWidth(double width);
    void SetHeight(double height);
    double GetX();
    double GetY();
    double GetZ();
}
