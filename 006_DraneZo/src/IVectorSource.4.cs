/*
 * Index holder that also gives its IPageSource and a double array of values.
 */
#pragma warning disable
internal interface IVectorSource : IIndexHolder
{
    IPageSource GetPageSource();
    double[] GetValues();
}
