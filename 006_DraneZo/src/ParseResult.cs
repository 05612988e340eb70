internal abstract class ParseResult
{
	// Doc: Private field to hold open/close state of inner element.
	private bool visited;

	// Doc: Private field to hold is group start element flag.
	private bool marked;

	// Doc: Private field to hold parent tag element.
	private ParseResult parent;

	public abstract void WriteStructure(Context4 context);

	// Doc: Gets parent structure tag element.
	// Returns: Parent structure tag element.
	internal ParseResult GetParent()
	{
		return parent;
	}

	// Doc: Sets parent structure tag element.
	// Param: value: Parent structure element.
	internal void SetParent(ParseResult value)
	{
		parent = value;
	}

	// Doc: Gets open/close state of inner element.
	// Returns: Open/close state of inner element.
	internal bool IsVisited()
	{
		return visited;
	}

	// Doc: Changes open/close state of inner element.
	// Param: value: New open/close state of inner element.
	internal void SetVisited(bool value)
	{
		visited = value;
	}

	// Doc: Gets is group start element flag.
	// Returns: Is group start element flag.
	internal bool IsMarked()
	{
		return marked;
	}

	// Doc: Changes is group start element flag.
	// Param: value: New is group start element flag.
	internal void SetMarked(bool value)
	{
		marked = value;
	}
}
