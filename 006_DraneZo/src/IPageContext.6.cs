/// <summary>
/// Gives a page's number along with its page info, resources and annotations.
/// </summary>
internal interface IPageContext
    {
        ResourceList GetPageInfo();

        OutlineTree GetResources();

        int GetPageNumber();

        AnnotationList GetAnnotations();
    }
