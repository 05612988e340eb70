/// <summary>
/// Writes an annotation for an operand and node, or searches a reader and returns a nullable
/// operand.
/// </summary>
internal interface IAnnotator { void Annotate(IByteWriter writer, Operand operand, IPropertyNode node); System.Nullable<Operand> FindAnnotation(ITextReader reader); }
