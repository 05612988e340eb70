/// <summary>
/// Abstract factory for a result, in a normal or an empty form.
/// </summary>
internal abstract class ResultFactoryBase
{
    public abstract euv CreateResult();

    public abstract euv CreateEmptyResult();
}
