/*
 * Gives page-processing code its page, state, resources, resource host, list provider, operator
 * list and next aari, and resolves an xdp into a ufn.
 */
using System.Collections.Generic;
using DraneZo;

internal interface IPageContext
{
    aari GetNext();
    pxl GetState();
    IResourceHost GetResourceHost();
    Page GetPage();
    IResourceTable GetResources();
    IListProvider GetListProvider();
    ufn Resolve(xdp p0);
    List<IOperatorInfo> GetOperators();
}
