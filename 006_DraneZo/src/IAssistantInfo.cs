/// <summary>
/// Read-only name, description and model getters, with no setters declared.
/// </summary>
internal interface IAssistantInfo
{string GetName();
	string GetDescription();
	ojy GetModel();
}
