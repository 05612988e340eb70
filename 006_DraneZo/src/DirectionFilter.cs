/// <summary>
/// Accepts a message only when its node passes the IsNull check and has the name
/// AttributeNames.Names.Direction; otherwise it returns false.
/// </summary>
internal sealed class DirectionFilter : MessageDispatcher
{
    public override bool HandleMessage(ActionArgs args)
    {
        if (args.GetNode().IsNull())
        {
            return false;
        }
        return args.GetNode().GetName() == AttributeNames.Names.Direction;
    }
}
