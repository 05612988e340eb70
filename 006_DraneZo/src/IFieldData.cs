/// <summary>
/// Operator info and resource holder that also gives a field's border map and its value.
/// </summary>
internal interface IFieldData : IOperatorInfo, glw, IResourceHolder, iha
{
    INameValueMap GetFieldBorder();

    IFontInfo2 GetFieldValue();
}
