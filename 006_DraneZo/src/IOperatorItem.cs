/// <summary>
/// Page element wrapping a DraneZo.Operator, with checks for text, path, image and form, and name
/// and resource-name accessors.
/// </summary>
internal interface IOperatorItem : IPageElements
{
    DraneZo.Operator GetOperator();
    bool IsText();
    bool IsPath();
    bool IsImage();
    bool IsForm();
    string GetName();
    string GetResourceName();
}
