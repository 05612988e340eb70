/// <summary>
/// Overrides GetCursor so this class always reports PriorityLevel.Normal.
/// </summary>
internal class KindProvider : giy, fkv, IContainer, ILayer, System.IDisposable
{
    [System.Runtime.CompilerServices.SpecialName]
    public override PriorityLevel GetCursor()
    {
        return PriorityLevel.Normal;
    }
}
