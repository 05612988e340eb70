/// <summary>
/// Stage contract with Begin and End methods and a Process method that takes a numeric value.
/// </summary>
internal interface ITransformStage
{
    void Begin();

    void Process(INumericValue value);

    void End();
}
