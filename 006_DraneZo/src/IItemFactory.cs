/*
 * Declares creating an iet from a vrv source and an int index.
 */
using DraneZo;

internal interface IItemFactory
{
    iet Create(vrv source, int index);
}
