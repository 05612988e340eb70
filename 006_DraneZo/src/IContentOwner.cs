using System.Collections.Generic;

using DraneZo;

/// <summary>
/// Gives content access to its parent, resources, page, sheet container and operator list.
/// </summary>
internal interface IContentOwner
{
    iha GetParent();

    spr GetResources();

    IResourceHolder GetResourceHolder();

    Page GetPage();

    ISheetContainer GetSheetContainer();

    IAttributeSource GetAttributeSource();

    IAnnotationData GetAnnotationData(tuf key);

    List<IOperatorInfo> GetOperators();
}
