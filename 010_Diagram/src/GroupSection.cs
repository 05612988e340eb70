/*
 * Maps named actions onto settings of a wrapped diagram group. HandleAction compares a name
 * against six keys fetched from a string table and calls the matching Apply method.
 * RegisterActions registers the same six keys in the options, each paired with a MethodInvoker on
 * this instance. The group is fixed at construction and shared by every Apply method.
 */
using Aspose.Diagram;

internal sealed class GroupSection : ProcessorBase
{
    private Aspose.Diagram.Group group;
    /// <summary>
    /// The base receives a value derived from the group by adyo, while the group itself is kept so
    /// the Apply methods can write to its properties.
    /// </summary>
    public GroupSection(Aspose.Diagram.Group shapeElem, DisposableBase xrter) : base(shapeElem.adyo(), xrter)
    {
        group = shapeElem;
    }
    public void HandleAction(string membName)
    {
        // A null name returns at once; a name matching none of the six keys also falls through
        // with no effect.
        if (membName == null)
        {
            return;
        }
        if (membName == StringTable.GetString2(-231441007))
        {
            ApplySelectMode();
            return;
        }
        if (membName == StringTable.GetString2(-231412829))
        {
            ApplyDisplayMode();
            return;
        }
        if (membName == StringTable.GetString2(-231441310))
        {
            ApplyDropTarget();
            return;
        }
        if (membName == StringTable.GetString2(-231441331))
        {
            ApplySnapTarget();
            return;
        }
        if (membName == StringTable.GetString2(-231441320))
        {
            ApplyTextEditTarget();
            return;
        }
        if (membName == StringTable.GetString2(-231441369))
        {
            ApplyDontMoveChildren();
            return;
        }
    }
    /// <summary>
    /// Each key is registered with a one-element invoker array bound to this instance and a second
    /// looked-up name; the keys match those tested in HandleAction.
    /// </summary>
    protected void RegisterActions()
    {
        this.GetOptions().Register(StringTable.GetString2(-231441007), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231467692)) });
        this.GetOptions().Register(StringTable.GetString2(-231412829), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231467743)) });
        this.GetOptions().Register(StringTable.GetString2(-231441310), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231467761)) });
        this.GetOptions().Register(StringTable.GetString2(-231441331), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231467754)) });
        this.GetOptions().Register(StringTable.GetString2(-231441320), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231467523)) });
        this.GetOptions().Register(StringTable.GetString2(-231441369), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231467584)) });
    }
    public void ApplySelectMode()
    {
        // The formula error is applied before the value is set. dsr receives int.MinValue as its
        // second argument, and the result is cast to the enum unchecked, so an out-of-range
        // integer yields an undefined enum value rather than an exception.
        ApplyFormulaError(group.SelectMode.Ufe);
        group.SelectMode.Value = (Aspose.Diagram.SelectModeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }
    public void ApplyDisplayMode()
    {
        // Same steps as ApplySelectMode, with the same key and argument, but written to
        // DisplayMode.
        ApplyFormulaError(group.DisplayMode.Ufe);
        group.DisplayMode.Value = (Aspose.Diagram.DisplayModeValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
    }
    public void ApplyDropTarget()
    {
        // This and the next three methods differ only in which group property they hand to the
        // inherited ApplyValue.
        ApplyValue(group.IsDropTarget);
    }
    public void ApplySnapTarget()
    {
        ApplyValue(group.IsSnapTarget);
    }
    public void ApplyTextEditTarget()
    {
        ApplyValue(group.IsTextEditTarget);
    }
    public void ApplyDontMoveChildren()
    {
        ApplyValue(group.DontMoveChildren);
    }
}
