/// <summary>
/// Maps an integer index to another integer using an xqt context.
/// </summary>
internal interface IIndexResolver
{
    int Resolve(int index, xqt context);
}
