/*
 * Builds pair-shaped rule nodes. Each PairNode factory gives its node a different name but
 * attaches the same two NodeGroup rules. Each rule holds an IntCondition under one of the two
 * names that GetRequiredNames reports.
 */
using System.Runtime.CompilerServices;

internal sealed partial class NodeFactory4 : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public sealed partial class PairNode : XmlElementRule, NodeFactory4.qjy, FilterBlock, IDescribable
	{
		private static readonly string[] RequiredNames;

		static PairNode()
		{
			// These two names also key the NodeGroup rules that the factories build.
			RequiredNames = new string[2] { StringTable5.Lookup(-844211559), StringTable5.Lookup(-844211524) };
		}

		/// <summary>
		/// CreateExtent and CreateOffset differ from this only in the node name. first goes under
		/// the first required name and second under the second.
		/// </summary>
		public static NodeFactory4.PairNode CreateCoordinate(int first, int second)
		{
			NodeFactory4.PairNode node = new NodeFactory4.PairNode(StringTable5.Lookup(-844211361));
			node.AddRules(new FilterRule[2]
			{
				new NodeGroup(StringTable5.Lookup(-844211559), new IntCondition(first)),
				new NodeGroup(StringTable5.Lookup(-844211524), new IntCondition(second))
			});
			return node;
		}

		public static NodeFactory4.PairNode CreateExtent(int first, int second)
		{
			NodeFactory4.PairNode node = new NodeFactory4.PairNode(StringTable5.Lookup(-844211345));
			node.AddRules(new FilterRule[2]
			{
				new NodeGroup(StringTable5.Lookup(-844211559), new IntCondition(first)),
				new NodeGroup(StringTable5.Lookup(-844211524), new IntCondition(second))
			});
			return node;
		}

		public static NodeFactory4.PairNode CreateOffset(int first, int second)
		{
			NodeFactory4.PairNode node = new NodeFactory4.PairNode(StringTable5.Lookup(-844211333));
			node.AddRules(new FilterRule[2]
			{
				new NodeGroup(StringTable5.Lookup(-844211559), new IntCondition(first)),
				new NodeGroup(StringTable5.Lookup(-844211524), new IntCondition(second))
			});
			return node;
		}

		/// <summary>
		/// Returns this so items can be chained onto a factory result, as in CreateCoordinate(1,
		/// 2).WithItems(items).
		/// </summary>
		public NodeFactory4.PairNode WithItems(NodeFactory4.qjx[] items)
		{
			AddRules(items);
			return this;
		}

		[SpecialName]
		internal override string[] GetRequiredNames()
		{
			// Returns the same static array on every call, so a change to its elements would show
			// up for every PairNode.
			return RequiredNames;
		}
	}
}
