/*
 * Contract that decorates a Page; Decorate returns nothing.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IPageDecorator
{
	void Decorate(Page page);
}

#pragma warning restore 1591
