/// <summary>
/// Builds an aky node from a hke source. It converts each child first, creates the node from them,
/// applies Template, then sets Owner and two Source values on it.
/// </summary>
internal sealed class NodeWalker {
	private sealed class NodeBuilder {
		/// <summary>
		/// All four fields must be set before BuildNode, which reads each of them.
		/// </summary>
		public hke Source;
		public klz Context;
		public aky Template;
		public aar Owner;
		internal aky BuildNode() {
			pmu.pmv children = new pmu.pmv();
			foreach (aky child in Source.__nb0e2d6332a2a28435befb7b1()) {
				children.Add(child.__n7e92c86060fc0fd2b0a3a088());
			}
			aky node = tpd.ezgy(Source.__ne50c06f3a763f69137a9bb42(), Source, children, Context.cwox());
			lx.aelv(node, Template);
			node.__naa3fb407d856bad1a9df4790(true);
			node.__n435bcfddf616a959b80def0a(Owner);
			node.__nd2bab9b4bc6a012a53b3b529(Source.__n26a2671cc2a594002cab1193());
			node.__nada73d900ad639a852f64a12(Source.__n7c2a20f93327d79c2af26a71());
			return node;
		}
	}
}
