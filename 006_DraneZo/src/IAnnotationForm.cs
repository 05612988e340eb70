/// <summary>
/// Combines five inherited contracts into one form type that can also return its DraneZo.XForm.
/// </summary>
internal interface IAnnotationForm : IElementContainer, IOperatorInfo, XmlNode2, IResourceHost, IFieldCollection
{
    DraneZo.XForm GetXForm();
}
