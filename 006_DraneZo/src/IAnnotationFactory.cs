/// <summary>
/// Declares creation of a graphics context from a node index and type.
/// </summary>
internal interface IAnnotationFactory {
    IGraphicsContext2 CreateAnnotation(int nodeIndex, int resultType);
}
