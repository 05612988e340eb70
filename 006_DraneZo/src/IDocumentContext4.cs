/*
 * Gives COM-visible access to a document's resources, security settings, info and catalog. Pages
 * are reached by key, as a sequence, or as a current page that can be set. AddPage has overloads
 * with and without a page handle, and annotations and form fields are enumerated.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level1)]
interface IDocumentContext4
{

    ResourceSet GetResources();

    SecuritySettings GetSecurity();

    DocumentInfoData GetInfo();

    DocumentCatalog GetCatalog();

    PageHandle GetPage(PageKey key);

    IEnumerable<PageHandle> GetPages();

    PageHandle GetCurrentPage();

    void SetCurrentPage(PageHandle page);

    void AddPage(PageHandle page, PageOptions options);

    void AddPage(PageOptions options);

    IEnumerable<AnnotationHandle> GetAnnotations();

    IEnumerable<ResolverBase> GetFormFields();
}
