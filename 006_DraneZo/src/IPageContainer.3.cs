/*
 * Disposable page container with a list of children, resources and a replaceable header.
 */
using System;
using System.Collections.Generic;

internal interface IPageContainer : xoe, wsx, IDisposable
{
    List<mbv> GetChildren5();

    void SetChildren(List<mbv> children);

    wpt GetResources();

    xex GetHeader();

    void SetHeader(xex header);
}
