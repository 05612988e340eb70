internal sealed partial class Query : rgl
{
    internal sealed class QueryFactory : rgl.rgm
    {
        protected override swk Build(byn value)
        {
            // Wraps the given value in a new Query together with the result of egjx().
            return new Query(value, egjx());
        }
    }
}
