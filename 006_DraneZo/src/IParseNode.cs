/*
 * Parse-tree node over efc, with cloning, resetting, child management, depth, index, offset and
 * length, and tests for terminal, leaf, root, nullable, epsilon, accepting and completed states.
 * The type is recursive: Attach, AddChild, SetChildren, GetChildren and Clone all work in
 * IParseNode terms, so a whole tree can be built and copied through the interface alone. Three
 * Expand overloads produce tyy lists from a namespace, a token list, or a full context of stack,
 * element and parent.
 */
using System.Collections.Generic;

internal interface IParseNode : efc
{
	void Attach(IParseNode node);

	IParseNode Clone();

	void Reset();

	iwz GetScope();

	bool IsEmpty();

	void SetEmpty(bool empty);

	psp Merge(psp mode);

	void Update(psp mode);

	int GetDepth();

	int GetIndex();

	bool IsOptional();

	bool IsRequired();

	List<tyy> Expand(qjy ns, int depth, Stack<IParseNode> stack, mkb element, IParseNode parent);

	void Parse(oho<mkb> elements, qjy ns);

	bool HasChild(int index);

	List<IParseNode> GetChildren();

	bool IsTerminal();

	void AddChild(IParseNode child);

	void SetChildren(List<IParseNode> children);

	List<tyy> Expand(qjy ns, int depth);

	List<tyy> Expand(List<tyy> tokens, int depth);

	int GetLength();

	int GetOffset();

	bool IsLeaf();

	bool IsRoot();

	bool IsNullable();

	tgv GetToken();

	mkb Reduce(mkb element);

	void Advance();

	bool IsAccepting();

	bool IsEpsilon();

	bool IsCompleted();
}
