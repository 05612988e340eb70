/*
 * Loads one RelQuadBezTo row from the XML source. OnProcess reads the row's IX and Del attributes.
 * OnEnd then walks the entries under the row node and passes the X, Y, A or B cell to ApplyValue.
 * DefineLinks registers the same four handlers by node name in the options table.
 */
using Aspose.Diagram;

internal sealed class QuadBezierMapper : ProcessingHandler
{
	private RelQuadBezTo m_RelQuadBezTo;

	public QuadBezierMapper(RelQuadBezTo relQuadBezTo, DisposableBase aXmlNodeManager) : base(relQuadBezTo.GetParentContext(), aXmlNodeManager)
	{
		this.m_RelQuadBezTo = relQuadBezTo;
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.Localname(string.Empty);
		// The loop runs until MoveNextAttribute returns false. Any local name other than the four
		// cell names falls through every branch and is skipped.
		while (source.MoveNextAttribute(token, XMLNodeStrings.NODE_REL_QUAD_BEZ_TO))
		{
			if (token.Localname() == XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_X)
			{
				this.ProcessX();
			}
			else if (token.Localname() == XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_Y)
			{
				this.ProcessY();
			}
			else if (token.Localname() == XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_A)
			{
				this.ProcessA();
			}
			else if (token.Localname() == XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_B)
			{
				this.ProcessB();
			}
		}
	}

	protected void DefineLinks()
	{
		// Each node name maps to a one-element MethodInvoker array that names its handler through
		// nameof. Renaming a Process method therefore keeps this registration in step.
		GetOptions().Register(XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_X, new MethodInvoker[] { new MethodInvoker(this, nameof(ProcessX)) });
		GetOptions().Register(XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_Y, new MethodInvoker[] { new MethodInvoker(this, nameof(ProcessY)) });
		GetOptions().Register(XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_A, new MethodInvoker[] { new MethodInvoker(this, nameof(ProcessA)) });
		GetOptions().Register(XMLNodeStrings.NODE_REL_QUAD_BEZ_TO_B, new MethodInvoker[] { new MethodInvoker(this, nameof(ProcessB)) });
	}

	protected override void OnProcess()
	{
		// The current field value is passed as the default, so a missing attribute leaves IX or
		// Del as it was.
		this.m_RelQuadBezTo.IX = GetSource().GetAttribute(XMLNodeStrings.ATTRIBUTE_CHAR_IX, this.m_RelQuadBezTo.IX);
		this.m_RelQuadBezTo.Del = GetSource().GetAttribute(XMLNodeStrings.ATTRIBUTE_SHAPE_DEL, this.m_RelQuadBezTo.Del);
	}

	public void ProcessX()
	{
		this.ApplyValue(this.m_RelQuadBezTo.X);
	}
	
	public void ProcessY()
	{
		this.ApplyValue(this.m_RelQuadBezTo.Y);
	}
	
	public void ProcessA()
	{
		this.ApplyValue(this.m_RelQuadBezTo.A);
	}
	
	public void ProcessB()
	{
		this.ApplyValue(this.m_RelQuadBezTo.B);
	}
}
