/// <summary>
/// Reads the child elements of a collection's XML node and turns each into an item appended to
/// ItemCollection5. OnEnd loops over ReaderHelper.ReadNext and dispatches by element name. Three
/// names build an item and run a matching handler over the source (CommandHandler2,
/// GradientProcessor or ToggleHandler) before adding it. Three other names add a SkippedItem, so
/// each of those elements still takes one index. Every added item is given the value that AddItem
/// returns. DefineSchema registers the same six names with handler method names through GetOptions;
/// other names are passed over by the loop.
/// </summary>
internal sealed class SheetReader : ProcessorBase
{
	private ItemCollection5 items;

	public SheetReader(ItemCollection5 rel, DisposableBase cellReader) : base(rel.GetNodes(), cellReader)
	{
		this.items = rel;
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetName(string.Empty);
		while (ReaderHelper.ReadNext(token, this.GetOwner().GetReader()))
		{
			if (token.GetName() == pt.gpa(-231445763))
			{
				this.ProcessSheet();
			}
			else if (token.GetName() == pt.gpa(-231445811))
			{
				this.ProcessStyle();
			}
			else if (token.GetName() == pt.gpa(-231445796))
			{
				this.ProcessSkipped();
			}
			else if (token.GetName() == pt.gpa(-231445807))
			{
				this.ProcessMaster();
			}
			else if (token.GetName() == pt.gpa(-231445856))
			{
				this.ProcessSkipped();
			}
			else if (token.GetName() == pt.gpa(-231445833))
			{
				this.ProcessSkipped();
			}
		}
	}

	protected void DefineSchema()
	{
		this.GetOptions().Register(pt.gpa(-231445763), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231445883))
		});
		this.GetOptions().Register(pt.gpa(-231445811), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231445872))
		});
		this.GetOptions().Register(pt.gpa(-231445796), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231446174))
		});
		this.GetOptions().Register(pt.gpa(-231445807), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231446158))
		});
		this.GetOptions().Register(pt.gpa(-231445856), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231446174))
		});
		this.GetOptions().Register(pt.gpa(-231445833), new MethodInvoker[]
		{
			new MethodInvoker(this, pt.gpa(-231446174))
		});
	}

	public void ProcessSheet()
	{
		ThemedShapeStyle style = new ThemedShapeStyle(this.GetOwner());
		new CommandHandler2(style, this.GetSource()).Run();
		style.SetIndex(this.items.AddItem(style));
	}

	public void ProcessStyle()
	{
		GradientSource gradient = new GradientSource(this.GetOwner());
		new GradientProcessor(gradient, this.GetSource()).Run();
		gradient.SetIndex(this.items.AddItem(gradient));
	}

	public void ProcessSkipped()
	{
		SkippedItem skipped = new SkippedItem(this.GetOwner());
		skipped.AssignIndex(this.items.AddItem(skipped));
	}

	public void ProcessMaster()
	{
		ColorGradientSource colorGradient = new ColorGradientSource(this.GetOwner());
		new ToggleHandler(colorGradient, this.GetSource()).Run();
		colorGradient.SetIndex(this.items.AddItem(colorGradient));
	}
}
