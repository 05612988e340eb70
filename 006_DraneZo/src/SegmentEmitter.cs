/// <summary>
/// Each character token's text is added to state.blze(), and a token for which glju('\0') holds
/// passes control to state.blzx and returns false. Any other token turns each collected string into
/// a new segment, sends it through avs.amfl or state.blxi depending on blze().cakn(), then calls
/// blxx and returns blxh's result.
/// </summary>
internal sealed class SegmentEmitter : avs
{
	public override bool VisitPath(zct token, dzu state)
	{
		if (token.glji() == TokenKind.Character)
		{
			zct.zcu character = (zct.zcu)(object)token;
			if (character.glju('\0'))
			{
				state.blzx(this);
				return false;
			}
			state.blze().Add(character.gljt());
		}
		else
		{
			if (!state.blze().cakn())
			{
				foreach (string value in state.blze())
				{
					zct.zcu segment = state.blzl().bfds().__nf0f8a000fedcdf70f7e68a44();
					segment.gljs(value);
					avs.amfl.__n6ec2d403e7f832cfe79c2663(segment, state);
					zct.gljo(segment);
				}
			}
			else
			{
				foreach (string value2 in state.blze())
				{
					zct.zcu segment2 = state.blzl().bfds().__nf0f8a000fedcdf70f7e68a44();
					segment2.gljs(value2);
					state.blxi(segment2);
					zct.gljo(segment2);
				}
			}
			state.blxx();
			return state.blxh(token);
		}
		return true;
	}
}
