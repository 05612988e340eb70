/*
 * Finds and compares subtrees of a node tree that is read through an IExpressionTree adapter.
 * Nodes are told apart by the integer GetNodeLength returns. A selector string is parsed by
 * TokenParser2, with PatternNodeFactory, into a tree of PatternNode. VisitNodes walks the tree
 * depth-first and hands every node whose integer equals the pattern's CountLevels to a visitor.
 * The visitor then runs MatchesPattern, which checks each node's text and child count recursively
 * and can record named captures into a dictionary.
 */
using System;
using System.Collections.Generic;

internal sealed partial class TypeResolver
{
	protected IExpressionTree Adapter;
	protected IDictionary<string, int> nameIndex;

	public TypeResolver(IExpressionTree model)
	{
		Adapter = model;
	}

	public TypeResolver(IExpressionTree model, IDictionary<string, int> paths)
	{
		Adapter = model;
		nameIndex = paths;
	}

	public TypeResolver(IExpressionTree model, string[] tags)
	{
		Adapter = model;
		nameIndex = BuildNameIndex(tags);
	}

	public static Dictionary<string, int> BuildNameIndex(string[] tags)
	{
		Dictionary<string, int> d = new Dictionary<string, int>();
		if (tags == null)
		{
			return d;
		}

		// Indexing starts at Defaults4.DefaultPriority, so earlier tags get no entry; a repeated
		// tag makes Dictionary.Add throw ArgumentException.
		for (int i = Defaults4.DefaultPriority; i < tags.Length; i++)
		{
			string path = tags[i];
			d.Add(path, i);
		}

		return (d);
	}

	public int IndexOfName(string a)
	{
		// Returns 0 both when there is no index and when the name is absent, which cannot be told
		// apart from a name mapped to 0.
		if (nameIndex == null)
			return 0;
		if (nameIndex.TryGetValue(a, out int k))
			return k;
		return 0;
	}

	public IDictionary<int, object> CollectLevels(INode graph)
	{
		IDictionary<int, object> d = new Dictionary<int, object>();
		CollectLevel(graph, d);
		return d;
	}

	protected void CollectLevel(INode graph, IDictionary<int, object> index)
	{
		if (graph == null)
			return;

		int tagId = Adapter.GetNodeLength(graph);
		index.TryGetValue(tagId, out object existing);
		// A missing entry, or one that is not a list, is replaced with a new list; nodes are added
		// in pre-order, parent before children.
		if (!(existing is IList<object> list))
		{
			list = new List<object>();
			index[tagId] = list;
		}

		list.Add(graph);
		for (int i = 0, n = Adapter.GetChildCount(graph); i < n; i++)
		{
			INode item = Adapter.GetChildNode(graph, i);
			CollectLevel(item, index);
		}
	}

	public IList<object> FindAll(INode graph, int tagId)
	{
		IList<object> lr = new List<object>();
		VisitMatches(graph, tagId, new CollectingMatchAction(lr));
		return lr;
	}

	/// <summary> Find all tag in the model instance</summary>
	public IList<object> FindAll(INode graph, string selector)
	{
		IList<object> nodeList = new List<object>();

		TokenParser2 compiler = new TokenParser2(new Tokenizer4(selector), this, new PatternNodeFactory());

		PatternNode pattern = (PatternNode)compiler.Parse();

		// Returns null for a selector that is empty or parses to a bare wildcard, but returns an
		// empty list when a valid selector matches nothing.
		if (pattern == null || pattern.IsEmpty() || pattern.GetType() == typeof(WildcardNode))
			return null;

		// The pattern root's CountLevels value is the integer compared against GetNodeLength
		// during the walk, so only candidates of that kind get a full match.
		int tagId = pattern.CountLevels();

		VisitMatches(graph, tagId, new MatchCollector(this, pattern, nodeList));

		return (nodeList);
	}

	public static object GetCaptureValue(object a, int i)
	{
		return null;
	}

	public static object GetCaptureValue(object a, string i)
	{
		return null;
	}

	public void VisitMatches(INode graph, int tagId, IMatchVisitor a)
	{
		VisitNodes(graph, null, 0, tagId, a);
	}

	protected void VisitNodes(INode graph, INode parent, int index, int tagId, IMatchVisitor a)
	{
		if (graph != null)
		{
			// The node itself is offered before its children, and parent and index tell the
			// visitor where the node sits under its parent.
			if (Adapter.GetNodeLength(graph) == tagId)
			{
				a.Visit(graph, parent, index, null);
			}

			int n = Adapter.GetChildCount(graph);
			for (int i = 0; i < n; i++)
			{
				INode item = Adapter.GetChildNode(graph, i);
				VisitNodes(item, graph, i, tagId, a);
			}
		}
	}

	public void VisitMatches(INode graph, string selector, IMatchVisitor a)
	{
		TokenParser2 compiler = new TokenParser2(new Tokenizer4(selector), this, new PatternNodeFactory());
		PatternNode pattern = (PatternNode)compiler.Parse();

		if (pattern == null || pattern.IsEmpty() || pattern.GetType() == typeof(WildcardNode))
			return;

		int tagId = pattern.CountLevels();

		VisitMatches(graph, tagId, new CapturingMatchHandler(this, pattern, a));
	}

	public bool IsMatch(INode graph, string selector, IDictionary<string, object> bindings)
	{
		TokenParser2 compiler = new TokenParser2(new Tokenizer4(selector), this, new PatternNodeFactory());
		PatternNode pattern = (PatternNode)compiler.Parse();
		return MatchesPattern(graph, pattern, bindings);
	}

	public bool IsMatch(INode graph, string selector)
	{
		return IsMatch(graph, selector, null);
	}

	private bool MatchesPattern(INode graph, PatternNode pattern, IDictionary<string, object> bindings)
	{
		if (graph == null || pattern == null)
			return false;
		// A wildcard skips the integer and text checks for its own node but still has to match the
		// child count and children.
		if (pattern.GetType() != typeof(WildcardNode))
		{
			if (Adapter.GetNodeLength(graph) != pattern.CountLevels())
				return false;
			if (pattern.HasValueCheck && !Adapter.GetNodeText(graph).Equals(pattern.GetLabel()))
				return false;
		}

		if (pattern.CaptureName != null && bindings != null)
		{
			// The capture is written before the children are checked, so a failed match can leave
			// bindings from its partial attempt.
			bindings[pattern.CaptureName] = graph;
		}

		int gn = Adapter.GetChildCount(graph);
		int pn = pattern.GetDepth();
		// Children must match one-to-one and in order: a node with 3 children never matches a
		// pattern whose GetDepth is 2.
		if (gn != pn)
			return false;
		for (int i = 0; i < gn; ++i)
		{
			INode subtree = Adapter.GetChildNode(graph, i);
			PatternNode subpattern = (PatternNode)pattern.GetChild(i);
			if (!MatchesPattern(subtree, subpattern, bindings))
				return false;
		}

		return true;
	}

	public object Evaluate(string selector)
	{
		// Passes the adapter as the node factory, so the parse builds nodes of the model instead
		// of PatternNode objects.
		TokenParser2 compiler = new TokenParser2(new Tokenizer4(selector), this, Adapter);
		return compiler.Parse();
	}

	public static bool AreEqual(object gn1, object gn2, IExpressionTree specifier)
	{
		return DeepEquals((INode)gn1, (INode)gn2, specifier);
	}

	public bool AreEqual(object gn1, object gn2)
	{
		return DeepEquals((INode)gn1, (INode)gn2, Adapter);
	}

	protected static bool DeepEquals(INode gn1, INode gn2, IExpressionTree specifier)
	{
		// Returns false if either node is null, including when both are null.
		if (gn1 == null || gn2 == null)
		{
			return false;
		}

		// Nodes are equal only if the integer, the text and the child count all match, and every
		// pair of children at the same position is equal.
		if (specifier.GetNodeLength(gn1) !=
		    specifier.GetNodeLength(gn2))
		{
			return false;
		}

		if (!specifier.GetNodeText(gn1).Equals(
			    specifier.GetNodeText(gn2)))
		{
			return false;
		}

		int gn1False = specifier.GetChildCount(gn1);
		int gn2False = specifier.GetChildCount(gn2);

		if (gn1False != gn2False)
			return false;

		for (int i = 0; i < gn1False; i++)
		{
			INode node1 = specifier.GetChildNode(gn1, i);
			INode node2 = specifier.GetChildNode(gn2, i);

			if (!DeepEquals(node1, node2, specifier))
				return false;
		}

		return true;
	}

	/// <summary>
	/// Runs the full pattern match on each candidate node and keeps the ones that pass, with no
	/// capture dictionary.
	/// </summary>
	private sealed class MatchCollector : IMatchVisitor
	{
		private TypeResolver mathElt;
		private PatternNode pattern;
		private IList<object> nodeList;

		public MatchCollector(TypeResolver a, PatternNode cpath, IList<object> clst)
		{
			mathElt = a;
			pattern = cpath;
			nodeList = clst;
		}

		public void Visit(INode node, INode parent,
		    int index, IDictionary<string, object> bindings)
		{
			//tagged node
			if (mathElt.MatchesPattern(node, pattern, null))
			{
				nodeList.Add(node);
			}
		}
	}

	internal partial class PatternNode : WrappedNode
	{
		/// <summary>
		/// Name under which MatchesPattern stores the matched node; null means the node is not
		/// captured.
		/// </summary>
		public string CaptureName = null;
		/// <summary>
		/// When true, the node's text must equal the pattern's label.
		/// </summary>
		public bool HasValueCheck = false;

		/// <returns> String </returns>
		public override string ToString()
		{
			if (CaptureName != null)
				return "bind:" + CaptureName + "@" + base.ToString();
			else
				return base.ToString();
		}
	}

	/// <summary>
	/// Reduces the four-argument visit to one that takes only the node.
	/// </summary>
	public abstract class MatchAction : IMatchVisitor
	{
		public abstract void Visit(INode p0);

		public void Visit(INode node, INode parent,
			int index, IDictionary<string, object> bindings)
		{
			Visit(node);
		}
	}

	private sealed class CapturingMatchHandler : IMatchVisitor
	{
		private TypeResolver mathElt;
		private PatternNode pattern;
		private IMatchVisitor call2match;
		/// <summary>
		/// One dictionary is cleared and reused for each candidate, so a visitor that keeps the
		/// bindings passed to it must copy them before the next visit.
		/// </summary>
		private Dictionary<string, object> bindings = new Dictionary<string, object>();

		public CapturingMatchHandler(TypeResolver a, PatternNode p, IMatchVisitor m)
		{
			mathElt = a;
			pattern = p;
			call2match = m;
		}

		public void Visit(INode node, INode parent,
			int index, IDictionary<string, object> bindings)
		{
			this.bindings.Clear();
			//tagged node

			if (mathElt.MatchesPattern(node, pattern, this.bindings))
			{
				call2match.Visit(node, parent, index, this.bindings);
			}
		}
	}

	private sealed class CollectingMatchAction : MatchAction
	{
		private IList<object> lr;

		public CollectingMatchAction(IList<object> lr)
		{
			this.lr = lr;
		}

		public override void Visit(INode node)
		{
			lr.Add(node);
		}
	}

	public interface IMatchVisitor
	{
		void Visit(INode node, INode parent, int index,
		    IDictionary<string, object> bindings);
	}

	/// <summary>
	/// Makes the parser build PatternNode objects, which FindAll, VisitMatches and IsMatch cast
	/// their parse result to.
	/// </summary>
	private sealed class PatternNodeFactory : TreeAdapter
	{
		public override INode CreateNodeFromToken(IRankedItem a)
		{
			return new PatternNode(a);
		}
	}
}
