/// <summary>
/// Combines several field, operator and resource contracts and exposes its XForm.
/// </summary>
internal interface IXFormHost : IFieldData, IOperatorInfo, glw, IResourceHolder, iha
{
    DraneZo.XForm GetXForm();
}
