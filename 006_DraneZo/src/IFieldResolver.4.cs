/// <summary>
/// Looks up a FieldValue by its string name.
/// </summary>
internal interface IFieldResolver
{
    FieldValue ResolveField(string name);
}
