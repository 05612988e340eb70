/*
 * Returns a group's pages as an array of page objects.
 */
using DraneZo.Text;

internal interface IPageGroup
{
  PageObject[] GetPages();
}
