/*
 * A styled node that owns a GraphicsPath, exposed through GetPath, and adds two default attribute
 * pairs when created. The parameterized constructors set text, parent and attributes, plus a label
 * in the four-argument form, before creating the path and the defaults.
 */
using System.Collections;
using System.Drawing.Drawing2D;

internal sealed class PathShape : StyledNode
{
	private GraphicsPath path;
	public PathShape()
	{
		// The parameterless constructor adds the defaults before creating the path; the other
		// constructors create the path first.
		this.InitializeDefaults();
		this.path = new GraphicsPath();
	}
	public PathShape(string c, Hashtable e, StyledNode g)
	{
		this.SetText(c);
		this.SetParent(g);
		this.SetAttributes(e);
		this.path = new GraphicsPath();
		this.InitializeDefaults();
	}
	public PathShape(string c, string e, Hashtable g, StyledNode i)
	{
		this.SetLabel(e);
		this.SetText(c);
		this.SetParent(i);
		this.SetAttributes(g);
		this.path = new GraphicsPath();
		this.InitializeDefaults();
	}
	private void InitializeDefaults()
	{
		this.GetDefaults().Add(StringTable.xjd(-301208323), StringTable.xjd(-301355666));
		this.GetDefaults().Add(StringTable.xjd(-301255337), StringTable.xjd(-301355666));
	}
	public override GraphicsPath GetPath
	{
		get
		{
			return this.path;
		}
	}
}
