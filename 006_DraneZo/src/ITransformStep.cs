/// <summary>
/// Abstract step that is initialized with khm settings and turns an input Stream into a returned
/// Stream.
/// </summary>
internal abstract class ITransformStep
{
    [abb(true)]
    internal abstract System.IO.Stream Transform(System.IO.Stream input);

    [abb(true)]
    internal abstract void Initialize(khm settings);
}
