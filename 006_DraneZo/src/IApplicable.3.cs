/// <summary>
/// Applies either a float or an ApplyValue to an ApplyTarget.
/// </summary>
internal interface IApplicable
{
    void Apply(ApplyTarget target, float value);

    void Apply(ApplyTarget target, ApplyValue value);
}
