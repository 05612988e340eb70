/// <summary>
/// Writes fixed text for each node kind through Write and WriteLine, taking format strings from
/// StringDecoder. Most hooks ignore the node. The declaration, label and named-value hooks each
/// take one value from the node, and the call hook uses the file's path and name. Line endings come
/// from context.akli().NewLine.
/// </summary>
internal sealed class StatementWriter : umk
{
	public override void WriteHeader(uqn node, anb context)
	{
		Write(StringDecoder.cnxq(-1298037654), (object)StringDecoder.cnxq(-1298037647));
	}

	public override void WriteComment(IUrlPair node, anb context)
	{
		// Passes two '%' characters and the context's newline as format arguments.
		Write(StringDecoder.cnxq(-1298037688), '%', '%', context.akli().NewLine);
	}

	public override void WriteReturn(wkq node, anb context)
	{
		Write(StringDecoder.cnxq(-1298037672), (object)StringDecoder.cnxq(-1297713811));
	}

	public override void WriteStatement(IUrlPair node, anb context)
	{
		// Statement, assignment and jump use the same format and arguments (';' and the newline),
		// so all three write identical output.
		Write(StringDecoder.cnxq(-1297766690), (object)';', (object)context.akli().NewLine);
	}

	public override void WriteAssignment(ouk node, anb context)
	{
		Write(StringDecoder.cnxq(-1297766690), (object)';', (object)context.akli().NewLine);
	}

	public override void WriteJump(wkq node, anb context)
	{
		Write(StringDecoder.cnxq(-1297766690), (object)';', (object)context.akli().NewLine);
	}

	public override void WriteDeclaration(uqn node, anb context)
	{
		// Puts node.flmg() ahead of ';' and the newline in the argument list.
		Write(StringDecoder.cnxq(-1298037688), node.flmg(), (object)';', (object)context.akli().NewLine);
	}

	public override void WriteLabel(IUrlPair node, anb context)
	{
		// Label and named-value share one format string and differ only in the fixed text and the
		// value taken from the node.
		Write(StringDecoder.cnxq(-1298037724), (object)StringDecoder.cnxq(-1297716559), (object)node.GetUrl());
	}

	public override void WriteNamedValue(ouk node, anb context)
	{
		Write(StringDecoder.cnxq(-1298037724), (object)StringDecoder.cnxq(-1298037569), (object)node.__n3b8eca89c9bbc82963b381d4());
	}

	/// <summary>
	/// Writes two lines with the same format: first the file's path, then its name, each with its
	/// own trailing fixed string.
	/// </summary>
	public override void WriteCall(IFileInfo file, anb context)
	{
		WriteLine(StringDecoder.cnxq(-1298037705), (object)file.GetPath(), (object)StringDecoder.cnxq(-1297767080));
		WriteLine(StringDecoder.cnxq(-1298037705), (object)file.GetName(), (object)StringDecoder.cnxq(-1297795790));
	}
}
