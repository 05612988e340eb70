/*
 * Turns a page source and options into a rendered page paired with a bool flag.
 */
using System;


internal interface IPageProvider
{
  Tuple<RenderedPage, bool> Provide(PageSource p0, ProvideOptions p1);
}
