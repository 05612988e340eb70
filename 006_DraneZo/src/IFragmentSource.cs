/*
 * A contract that exposes fragments as a List of ISpecProvider and adds one fragment per call.
 */
using System.Collections.Generic;

internal interface IFragmentSource
{
    List<ISpecProvider> Fragments();

    void AddFragment(ISpecProvider p0);
}
