/*
 * Pairs a required CertificateSource with an optional dictionary of byte arrays keyed by integers
 * and returns both unchanged.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System.Collections.Generic;
using Aspose.Cells.Utility;

internal sealed class PageResources
{
    private readonly CertificateSource document;

    private readonly IDictionary<int,
    byte[]> resources;

    public PageResources(CertificateSource chart, IDictionary<int,
    byte[]> dataTables)
    {
        // Only chart is checked; dataTables may be null and is stored by reference.
        if (chart == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301608310));
        }
        document = chart;
        resources = dataTables;
    }

    public CertificateSource GetDocument()
    {
        return document;
    }
    public IDictionary<int,
    byte[]> GetResources()
    {
        return resources;
    }
}
