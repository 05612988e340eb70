/*
 * Exposes one GetStyle call that returns a dqu.
 */
#pragma warning disable


internal interface IStyleProvider
{
    dqu GetStyle();
}
