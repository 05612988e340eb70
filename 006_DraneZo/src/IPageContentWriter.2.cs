/// <summary>
/// Page content contract with getters for resources, contents and two annotation collections. Its
/// setters take an IDomList together with a processor, a dash array, or curve models.
/// </summary>
internal interface IPageContentWriter{
IRange2 GetResources();
    IDomCollection GetContents();
IDomCollection GetAnnotations();
IDomCollection GetAnnotationList();
void SetResources(IRange2 xfdfRoot,IResourceDictionary appearance);
void SetFilter(IDomList fieldName,IImageProcessor processor);void SetMatrix(IDomList fieldName,double[]dashPattern);
void SetNames(string[]options);void SetPatterns(IDomList fieldName,ICurveModel[]options);
}
