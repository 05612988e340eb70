/*
 * Handles names starting with one table-string prefix: Handle passes the text from the position
 * igm.clko finds onward to a base method and returns null.
 */
using System.Collections.Generic;

internal sealed class ProtocolHandler : see
{
	public override bool CanHandle(string name)
	{
		if (name.StartsWith(StringTable3.fnyf(-1478844883)))
		{
			return true;
		}
		return false;
	}

	public override irw Handle(string name)
	{
		int num = igm.clko(name, igm.igp.clnm, 1);
		string fileName = name.Substring(num);
		__ncb7880f6059282ba2f2d4554(fileName);
		return null;
	}

	internal override void Register(Dictionary<string, see> dict)
	{
		dict.Add(StringTable3.fnyf(-1478844883), this);
	}
}
