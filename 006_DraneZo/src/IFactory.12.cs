/// <summary>
/// Creates an IMatcher2 from a tfz value and an int level.
/// </summary>
internal interface IFactory
{
    IMatcher2 Create(tfz drawings, int level);
}
