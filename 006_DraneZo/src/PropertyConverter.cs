/// <summary>
/// Picks a result for propertyId based on the id of current. The first switch sets a key and
/// looked-up text for the container case and for the float case. When no case matches, both keys
/// keep the default 12. Any id not listed also sets keepCurrentBlock, but
/// FO_CONDITIONAL_PAGE_MASTER_REFERENCE keeps the defaults without setting it. The second switch
/// returns interned keys for FO_BLOCK_CONTAINER and PR_DOMINANT_BASELINE and a ColorWrapper for
/// FO_FLOAT. For FO_BLOCK it returns current or a wrapped fixed key. Any other propertyId returns
/// null.
/// </summary>
internal sealed class PropertyConverter : IBlender
{
	public IBlendResult Blend(int propertyId, IBlendResult current, FactoryBase2 factory, ChainedScope scope)
	{
		int containerKey = 12;
		int containerText = -843581370;
		int floatKey = 12;
		int floatText = -843581370;
		bool keepCurrentBlock = false;
		switch ((PropertyId)current.GetId())
		{
		case PropertyId.PR_LINE_HEIGHT_SHIFT_ADJUSTMENT:
			containerKey = 14;
			containerText = -843581353;
			break;
		case PropertyId.PR_LINE_HEIGHT:
			containerKey = 142;
			containerText = -843581339;
			break;
		case PropertyId.FO_EDIT_BOX:
			containerKey = 84;
			containerText = -843581314;
			break;
		case PropertyId.PR_LINEFEED_TREATMENT:
			containerKey = 141;
			containerText = -843581406;
			break;
		case PropertyId.PR_LEADER_LENGTH:
			floatKey = 137;
			floatText = -844377540;
			break;
		case PropertyId.PR_LEADER_PATTERN:
			floatKey = 138;
			floatText = -844377387;
			break;
		case PropertyId.FO_CONDITIONAL_PAGE_MASTER_REFERENCE:
			break;
		case PropertyId.FO_FLOW_SOURCE_LIST:
			containerKey = 4;
			containerText = -843581421;
			break;
		default:
			keepCurrentBlock = true;
			break;
		}
		switch ((PropertyId)propertyId)
		{
		case PropertyId.FO_BLOCK_CONTAINER:
			return InternedKey.Intern(containerKey, StringTable5.Lookup(containerText));
		case PropertyId.FO_BLOCK:
			return keepCurrentBlock ? current : new ColorWrapper(InternedKey.Intern(9, StringTable5.Lookup(-843582787)));
		case PropertyId.FO_FLOAT:
			return new ColorWrapper(InternedKey.Intern(floatKey, StringTable5.Lookup(floatText)));
		case PropertyId.PR_DOMINANT_BASELINE:
			return InternedKey.Intern(9, StringTable5.Lookup(-843582787));
		default:
			return null;
		}
	}
}
