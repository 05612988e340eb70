using System.Collections.Generic;

/// <summary>
/// Builds tree nodes from parsed sequences, scalars and mappings.
/// </summary>
internal static class ControlBuilder
{
	/// <summary>
	/// Builds the nodes for the specified source object.
	/// </summary>
	/// <param name="source">The parsed object; may be <see langword="null"/>.</param>
	/// <param name="parent">The parent node.</param>
	/// <returns>The built nodes; empty when the source is <see langword="null"/>.</returns>
	public static List<ITreeNode> Build(IStreamObject source, ITreeNode parent)
	{
		List<ITreeNode> nodes = new List<ITreeNode>();
		if (source != null)
		{
			IMutableNodeList sequence = source.GetSdl();
			if (sequence != null)
			{
				nodes.AddRange(BuildSequence(sequence, parent));
			}
			else
			{
				INumericValue scalar = source.GetSm();
				if (scalar != null)
				{
					nodes.Add(BuildScalar(scalar, parent));
				}
				else if (source.GetMapping() != null)
				{
					nodes.Add(BuildMapping(source, parent));
				}
			}
		}
		return nodes;
	}

	private static List<ITreeNode> BuildSequence(IMutableNodeList sequence, ITreeNode parent)
	{
		List<ITreeNode> nodes = new List<ITreeNode>();
		for (int i = 0; i < sequence.GetCount(); i++)
		{
			if (sequence[i].GetMapping() != null)
			{
				nodes.Add(BuildMapping(sequence[i], parent));
			}
			else
			{
				INumericValue scalar = sequence[i].GetSm();
				if (scalar != null)
				{
					nodes.Add(BuildScalar(scalar, parent));
				}
			}
		}
		return nodes;
	}

	private static ITreeNode BuildMapping(IStreamObject source, ITreeNode parent)
	{
		ITreeNode node;
		INamedValueMap map = source.GetMapping();
		if (map.ContainsKey(StringDecoder2.GetString(1580725613)) && map.GetChild(StringDecoder2.GetString(1580725613)).ToString() == StringDecoder2.GetString(1581031773))
		{
			node = new TemplateSettings(source, parent);
		}
		else if (map.ContainsKey(StringDecoder2.GetString(1580725613)) && map.GetChild(StringDecoder2.GetString(1580725613)).ToString() == StringDecoder2.GetString(1580926093))
		{
			node = new NamedResourceOperator(source, parent);
		}
		else
		{
			string token = TokenPredicates.ResolveAlias(map.ContainsKey(StringDecoder2.GetString(1580566002)) ? map[StringDecoder2.GetString(1580566002)].ToString() : null, parent.GetState().GetAliasTable());
			if (TokenPredicates.IsTerminalToken(token))
			{
				node = new xks(source, parent);
			}
			else if (TokenPredicates.IsSpecialToken(token))
			{
				node = new ogx(source, parent);
			}
			else if (TokenPredicates.IsReservedToken(token))
			{
				node = new ejj(source, parent);
			}
			else if (TokenPredicates.IsKnownToken(token))
			{
				node = new nbm(source, parent);
			}
			else
			{
				node = new qgf(source, parent);
			}
		}
		return node;
	}

	private static ITreeNode BuildScalar(INumericValue scalar, ITreeNode parent)
	{
		return new TemplateSettings(scalar, parent);
	}
}
