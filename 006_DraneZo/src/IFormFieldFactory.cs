/// <summary>
/// Builds an ITextPair from a FieldDescriptor.
/// </summary>
internal interface IFormFieldFactory
{
    ITextPair CreateField(FieldDescriptor descriptor);
}
