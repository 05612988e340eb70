/// <summary>
/// Resolves a gkj from a name and source, and resolves a kje from a message in a gkj context.
/// </summary>
internal interface IResolver2
{
    gkj Resolve(string name, ItemSource source);
    kje ResolveIn(Message message, gkj context);
}
