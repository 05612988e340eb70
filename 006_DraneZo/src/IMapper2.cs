/// <summary>
/// Maps a list of child nodes, together with a scalable value, to a list of ejj.
/// </summary>
internal interface IMapper2
{
    System.Collections.Generic.List<ejj> Map(System.Collections.Generic.List<ChildNode2> nodes, IScalable2 scale);
}
