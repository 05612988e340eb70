/*
 * Bundles what describes one page: form fields, page info, resources holder, the Page itself,
 * resource registry, metrics, parts by kind and the operator list.
 */
using System.Collections.Generic;

internal interface IPageDescriptor
{
    IFormFieldCollection   GetFormFields();
    PageInfo   GetPageInfo();
    IPdfResourcesHolder   GetResourcesHolder();
    DraneZo.Page   GetPage();
    IResourceRegistry3   GetResourceRegistry();
    PageMetrics   GetMetrics();
    IDocumentPart   GetPart(PartKind kind);
    List<IOperatorInfo>   GetOperators();
}
