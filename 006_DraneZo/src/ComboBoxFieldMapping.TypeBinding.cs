internal sealed partial class ComboBoxFieldMapping : FieldMapBase
{
/// <summary>
/// The static constructor assigns both type fields before any member is used, so the two accessors
/// below return them directly.
/// </summary>
static ComboBoxFieldMapping() 
{
        goxz = typeof (DraneZo.Forms.ComboBoxField);
        goya = typeof (DraneZo.Forms.Field);
}

[System.Runtime.CompilerServices.SpecialName] 
public override System.Type TargetType()
{
    return goxz;
}

[System.Runtime.CompilerServices.SpecialName] 
protected override System.Type BaseType()
{
    return goya;
}


}
