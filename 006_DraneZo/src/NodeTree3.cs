using System;

internal sealed class NodeTree3 {
	private readonly GenerationContext context;

	private readonly SerializableNode root;

	private SerializableNode current;

	internal NodeTree3(GenerationContext generationContext) {
		context = generationContext;
		root = new SerializableNode(context, StringDecoder2.GetString(1580247978), -1, null);
		current = root;
	}

	/// <summary>
	/// Index works as a nesting level. A higher index nests under the current node, an equal one
	/// becomes its sibling, and a lower one climbs up until a shallower parent is reached.
	/// </summary>
	internal void AddNode(string name, int index, TextAnnotation2 value) {
		SerializableNode node = new SerializableNode(context, name, index, value);
		if (node.Index > current.Index) {
			current.AddChild(node);
		} else if (node.Index < current.Index) {
			// The climb always ends, because the root's index of -1 is below any index that is
			// zero or more.
			while (current.Index >= node.Index) {
				current = current.Parent;
			}
			current.AddChild(node);
		} else {
			// If a node has the same index as the root's direct children, its parent is the root.
			current.Parent.AddChild(node);
		}
		current = node;
	}

	/// <summary>
	/// The root dictionary is written first, with its first and last child only when children
	/// exist. Then each top-level subtree is written in sibling order.
	/// </summary>
	internal void WriteTo(ContentWriter3 writer) {
		writer.AddEntry(root);
		writer.WriteDictionaryStart();
		writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245768));
		if (root.FirstChild != null) {
			writer.WriteNamedString(StringDecoder2.GetString(1580247999), root.FirstChild.FormatIndex());
		}
		if (root.LastChild != null) {
			writer.WriteNamedString(StringDecoder2.GetString(1580247986), root.LastChild.FormatIndex());
		}
		writer.WriteDictionaryEnd();
		writer.WriteTrailer();
		for (SerializableNode node = root.FirstChild; node != null; node = node.NextSibling) {
			node.Write(writer);
		}
	}

	internal bool IsEmpty() {
		return root.FirstChild == null;
	}

	internal string GetRootName() {
		return root.FormatIndex();
	}
}
