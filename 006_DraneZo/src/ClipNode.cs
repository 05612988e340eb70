/*
 * A scope node that visitors handle through VisitClip and that reports node kind 2. Clone loads
 * this node, builds a new one with the given parameters and copies this node's state into it.
 */
using System.Runtime.CompilerServices;

internal sealed partial class ClipNode : ScopeNode
{
	internal sealed override void Accept(IGeometryVisitor visitor)
	{
		visitor.VisitClip(this);
	}

	[SpecialName]
	internal sealed override int GetNodeKind()
	{
		return 2;
	}

	public ClipNode Clone()
	{
		return (ClipNode)CreateCopy(true, Parameters);
	}

	internal sealed override ICopyable Clone(bool deep, ParameterBox parameters)
	{
		EnsureLoaded();
		ClipNode clip = new ClipNode(parameters);
		clip.CopyFrom(this);
		return clip;
	}
}
