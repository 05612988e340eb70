/// <summary>
/// Status's nested StatusValue lists four enumeration instances, First through Fourth, each built
/// from a clm.aull string. The fields are static but not readonly, so other code can replace them
/// at run time.
/// </summary>
internal sealed class Status : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable
{
    public sealed class StatusValue : EnumerationBase
    {
        public static StatusValue First = new StatusValue(
            clm.aull(-530984980));

        public static StatusValue Second = new StatusValue(
            clm.aull(-530985013));

        public static StatusValue Third = new StatusValue(
            clm.aull(-530985046));

        public static StatusValue Fourth = new StatusValue(
            clm.aull(-530985088));
    }
}
