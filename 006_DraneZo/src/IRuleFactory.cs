/// <summary>
/// COM-visible factory creating a zqp from an IDocumentRoot.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion(AttributeTarget.Version1)]
internal interface IRuleFactory
{
    zqp Create(IDocumentRoot root);
}
