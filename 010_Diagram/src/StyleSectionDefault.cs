/// <summary>
/// Summary description for StyleSectionDefault.
/// </summary>
internal sealed class StyleSectionDefault : LabeledIntToken
{
	#region constructor StyleSectionDefault.StyleSectionDefault

	/// <summary>
	/// Both the type and the identifier passed here are fixed for every instance.
	/// </summary>
	public StyleSectionDefault():base(
		2,
		StringTable.GetString2(-231465694),
		1073742047)
	{
	}

	#endregion

}//class StyleSectionDefault
