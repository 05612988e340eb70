/*
 * Reads and writes one master of a diagram as XML through the DocumentProcessorBase hooks. OnLoad
 * copies the master's attributes from the sheet and WriteHeader writes them back. OnFinish walks
 * the child elements and dispatches by element name to handlers for the page sheet, shapes, icon
 * and connects, while WriteFooter emits the page sheet, shapes, icon and connects in a fixed
 * order. Nested parts go to PageSheetMapper and ShapeMapper, built with the diagram, context and
 * factory held here, and to ConnectSerializer, built with the context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class MasterSerializer2 : DocumentProcessorBase
{
	private Diagram diagram;

	private Master master;

	private DisposableBase2 context;

	private MapperXMLFactory factory;

	/// <summary>
	/// The base processor works on the master's relationship; the context is also kept here so that
	/// every nested mapper gets the same one.
	/// </summary>
	public MasterSerializer2(Diagram diagram, Master master, DisposableBase2 context, MapperXMLFactory factory) : base(master.GetRelationship(), context)
	{
		this.diagram = diagram;
		this.master = master;
		this.context = context;
		this.factory = factory;
	}

	/// <summary>
	/// Registers handler method names for each of six element names; OnFinish dispatches on the
	/// same six names directly.
	/// </summary>
	protected override void OnInitialize()
	{
		base.GetProperties().Register(pt.gpa(-231364675), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231365120)),
			new MethodInvoker(this, pt.gpa(-231364893))
		});
		base.GetProperties().Register(pt.gpa(-231364913), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231364900)),
			new MethodInvoker(this, pt.gpa(-231364947))
		});
		base.GetProperties().Register(pt.gpa(-231364930), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231364942))
		});
		base.GetProperties().Register(pt.gpa(-231364723), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231364884)),
			new MethodInvoker(this, pt.gpa(-231364990))
		});
		base.GetProperties().Register(pt.gpa(-231413076), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231364975)),
			new MethodInvoker(this, pt.gpa(-231365252))
		});
		base.GetProperties().Register(pt.gpa(-231413026), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231365297))
		});
	}

	protected override void OnFinish()
	{
		TokenReader token = new TokenReader();
		// Reads child elements one at a time until ReadNextElement returns false. Names that match
		// none of the six, and a null name, are passed over.
		while (base.GetSheet().ReadNextElement(token, pt.gpa(-231437025)))
		{
			string name;
			if ((name = token.GetName()) != null)
			{
				if (name == pt.gpa(-231364675))
				{
					this.WritePageSheet();
				}
				else if (name == pt.gpa(-231364913))
				{
					// The handler body is empty, so this element only moves the loop on.
					this.ReadNothing();
				}
				else if (name == pt.gpa(-231364930))
				{
					this.ReadShape();
				}
				else if (name == pt.gpa(-231364723))
				{
					this.ReadIcon();
				}
				else if (name == pt.gpa(-231413076))
				{
					this.SkipIcon();
				}
				else if (name == pt.gpa(-231413026))
				{
					this.WriteConnectList();
				}
			}
		}
	}

	/// <summary>
	/// Writes the children in this order: page sheet, shapes, icon, connects.
	/// </summary>
	protected override void WriteFooter()
	{
		this.WritePageSheetElement(pt.gpa(-231364675));
		this.WriteShapesElement(pt.gpa(-231364913));
		this.WriteIconElement(pt.gpa(-231364723));
		this.WriteConnectsElement(pt.gpa(-231413076));
	}

	/// <summary>
	/// Reads the same twelve attributes that WriteHeader writes, in the same order, so keep the two
	/// lists in step when adding one. Each call is given the master's current value along with the
	/// name. IconSize and AlignName go through int casts.
	/// </summary>
	protected override void OnLoad()
	{
		this.master.ID = this.GetSheet().ReadAttribute(pt.gpa(-231419230), this.master.ID);
		this.master.BaseID = this.GetSheet().ReadAttribute(pt.gpa(-231364736), this.master.BaseID);
		this.master.UniqueID = this.GetSheet().ReadAttribute(pt.gpa(-231424819), this.master.UniqueID);
		this.master.MatchByName = this.GetSheet().ReadAttribute(pt.gpa(-231364715), this.master.MatchByName);
		this.master.Name = this.GetSheet().ReadAttribute(pt.gpa(-231419173), this.master.Name);
		this.master.NameU = this.GetSheet().ReadAttribute(pt.gpa(-231419218), this.master.NameU);
		this.master.IconSize = (IconSizeValue)this.GetSheet().ReadAttribute(pt.gpa(-231365017), (int)this.master.IconSize);
		this.master.PatternFlags = this.GetSheet().ReadAttribute(pt.gpa(-231365002), this.master.PatternFlags);
		this.master.Prompt = this.GetSheet().ReadAttribute(pt.gpa(-231412635), this.master.Prompt);
		this.master.Hidden = this.GetSheet().ReadAttribute(pt.gpa(-231365055), this.master.Hidden);
		this.master.IconUpdate = this.GetSheet().ReadAttribute(pt.gpa(-231365034), this.master.IconUpdate);
		this.master.AlignName = (AlignNameValue)this.GetSheet().ReadAttribute(pt.gpa(-231365081), (int)this.master.AlignName);
	}

	/// <summary>
	/// BaseID and UniqueID are written as optional attributes and Prompt only when it differs from
	/// null; the others are always written.
	/// </summary>
	protected override void WriteHeader()
	{
		this.GetList().WriteAttribute(pt.gpa(-231419230), this.master.ID);
		this.GetList().WriteOptionalAttribute(pt.gpa(-231364736), this.master.BaseID);
		this.GetList().WriteOptionalAttribute(pt.gpa(-231424819), this.master.UniqueID);
		this.GetList().WriteAttribute(pt.gpa(-231364715), this.master.MatchByName);
		this.GetList().WriteAttribute(pt.gpa(-231419173), this.master.Name);
		this.GetList().WriteAttribute(pt.gpa(-231419218), this.master.NameU);
		this.GetList().WriteAttribute(pt.gpa(-231365017), (int)this.master.IconSize);
		this.GetList().WriteAttribute(pt.gpa(-231365002), this.master.PatternFlags);
		this.GetList().WriteAttributeIfChanged(pt.gpa(-231412635), this.master.Prompt, null);
		this.GetList().WriteAttribute(pt.gpa(-231365055), this.master.Hidden);
		this.GetList().WriteAttribute(pt.gpa(-231365034), this.master.IconUpdate);
		this.GetList().WriteAttribute(pt.gpa(-231365081), (int)this.master.AlignName);
	}

	public void WritePageSheet()
	{
		// Builds a fresh PageSheetMapper for the master's page sheet and runs it.
		new PageSheetMapper(this.diagram, this.master.PageSheet, this.context, this.factory).Execute();
	}

	public void ReadNothing()
	{
	}

	public void ReadShape()
	{
		// The shape is created with the Shapes collection's parent as its owner and is fully
		// mapped before it is added.
		Shape shape = new Shape(this.master.Shapes.GetParent());
		new ShapeMapper(this.diagram, shape, this.context, this.factory).Execute();
		this.master.Shapes.Add(shape);
	}

	public void ReadIcon()
	{
		// The icon becomes the raw bytes returned by ReadBinary and replaces any earlier icon.
		this.master.Icon = this.GetSheet().ReadBinary();
	}

	public void SkipIcon()
	{
	}

	/// <summary>
	/// Runs a ConnectSerializer for every connect already on the master; no new connects are
	/// created here.
	/// </summary>
	public void WriteConnectList()
	{
		IEnumerator enumerator = this.master.Connects.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				Connect connect = (Connect)enumerator.Current;
				new ConnectSerializer(connect, this.context).Execute();
			}
		}
		finally
		{
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	/// <summary>
	/// Delegates to PageSheetMapper.Validate for the master's page sheet.
	/// </summary>
	public void WritePageSheetElement(string elementName)
	{
		new PageSheetMapper(this.diagram, this.master.PageSheet, this.context, this.factory).Validate();
	}

	public void WriteShapesElement(string elementName)
	{
		// A shapes collection still in its default state writes no element at all.
		if (!this.master.Shapes.IsDefault)
		{
			this.GetList().WriteStartElement(elementName);
			this.WriteShapes();
			this.GetList().WriteEndElement();
		}
	}

	public void WriteShapes()
	{
		// Manual enumeration with disposal in finally, the same as a foreach loop.
		IEnumerator enumerator = this.master.Shapes.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				Shape shape = (Shape)enumerator.Current;
				new ShapeMapper(this.diagram, shape, this.context, this.factory).Validate();
			}
		}
		finally
		{
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	public void WriteIconElement(string elementName)
	{
		byte[] icon = this.master.Icon;
		// Written every time, even when the icon is null; WriteBinaryElement decides how null is
		// handled.
		this.GetList().WriteBinaryElement(elementName, icon);
	}

	public void WriteConnectsElement(string elementName)
	{
		// Same rule as for shapes: no connects element is written while the collection is in its
		// default state.
		if (!this.master.Connects.IsDefault)
		{
			this.GetList().WriteStartElement(elementName);
			this.WriteConnectItems();
			this.GetList().WriteEndElement();
		}
	}

	public void WriteConnectItems()
	{
		IEnumerator enumerator = this.master.Connects.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				Connect connect = (Connect)enumerator.Current;
				new ConnectSerializer(connect, this.context).Validate();
			}
		}
		finally
		{
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
}
