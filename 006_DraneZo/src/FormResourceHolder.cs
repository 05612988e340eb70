/// <summary>
/// Exposes the held XForm. GetResources and GetOwner return null when no form is held; otherwise
/// they build resources with Resources.FromPdfObject and take the owner from the form's ShapeNode.
/// </summary>
internal sealed class FormResourceHolder : FormHolderBase, IFormSource, IHierarchyNode, IContentOperator, IPageLayout, IResourceTree, IPageTree
{
    public override DraneZo.Resources GetResources()
    {
        if (this.GetForm() == null)
        {
            return null;
        }

        return DraneZo.Resources.FromPdfObject(this.GetForm());
    }

    public override IShapeNode GetOwner()
    {
        if (this.GetForm() == null)
        {
            return null;
        }

        return this.GetForm().ShapeNode;
    }

    public DraneZo.XForm GetForm()
    {
        return this.form;
    }
}
