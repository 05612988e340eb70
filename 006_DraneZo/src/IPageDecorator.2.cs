/*
 * Decorates a Page using nuj options.
 */
using DraneZo;

internal interface IPageDecorator
{
    void Decorate(Page page, nuj options);
}
