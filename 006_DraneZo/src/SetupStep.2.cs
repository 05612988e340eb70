/// <summary>
/// Overrides Setup to call fnty on the object returned by aieh.
/// </summary>
sealed class SetupStep : StepBase
{
    protected override void Setup() => aieh().fnty();
}
