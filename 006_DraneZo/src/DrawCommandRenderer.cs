/*
 * Turns a stream of command parameters into drawing calls, keeping a stack of style commands whose
 * top entry is reapplied whenever state changes. ProcessCommand dispatches by code: style commands
 * go through ApplyCommand and ApplyCommandSettings, shapes and text are placed at the current
 * position, and group codes record outline rectangles. Group rectangles grow as EnterGroup and
 * LeaveGroup move between depths and are drawn by DrawGroupBounds when rendering ends.
 * InitializeRootState must run before OnBeginRender, since both read commandStacks[stackLevel].
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal class DrawCommandRenderer : RenderVisitorBase
{
	/// <summary>
	/// Static, so every instance shares it, and each call to InitializeRootState replaces it.
	/// </summary>
	private static RenderCommand defaultCommand;

	private Matrix originTransform = null;

	/// <summary>
	/// Holds the objects that SaveState replaced, so RestoreState can reinstate them in reverse
	/// order.
	/// </summary>
	private readonly Stack<GraphicsState> savedStates = new Stack<GraphicsState>();

	private double lineScale;

	private double positionScale;

	/// <summary>
	/// Equals 1/65536, so a FixedValue of 65536 scales to 1.0 before the girm()/1000 factor in
	/// lineScale is applied.
	/// </summary>
	internal static readonly double FixedScale = 1.52587890625E-05;

	internal static readonly double PointScale = 0.9962640099626402 * FixedScale;

	/// <summary>
	/// Keyed by stack level; only level 0 is created, by InitializeRootState, and its bottom entry
	/// is the copy of defaultCommand that a Pop never removes.
	/// </summary>
	private readonly Dictionary<int, Stack<RenderCommand>> commandStacks = new Dictionary<int, Stack<RenderCommand>>();

	private RenderCommand currentCommand;

	private int stackLevel = 0;

	/// <summary>
	/// Names of shapes drawn during one render, kept free of duplicates and written out in
	/// OnEndRender.
	/// </summary>
	private List<string> usedNames = new List<string>();

	internal static FixedValue DefaultLineWidth = new FixedValue(65536);

	internal static FixedValue DefaultMiterLimit = new FixedValue(655360);

	internal static FixedValue DefaultUnit = new FixedValue(65536);

	private int groupDepth = 0;

	private Stack<RenderGroup> groupStack = new Stack<RenderGroup>();

	/// <summary>
	/// One rectangle per group for each depth segment it spans, because EnterGroup starts a new
	/// rectangle for every open group.
	/// </summary>
	private Dictionary<RenderGroup, List<Rectangle>> groupBounds = new Dictionary<RenderGroup, List<Rectangle>>();

	/// <summary>
	/// Depth at which a Begin marker started the runnable; -1 means no marker is active.
	/// </summary>
	private int markedDepth = -1;

	internal DrawCommandRenderer()
	{
	}

	internal void InitializeRootState(Color color)
	{
		DrawCommandRenderer.defaultCommand = new RenderCommand(true);
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.FillColor, new CommandParameter(0, new ColorParameter(color)));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.StrokeColor, new CommandParameter(0, new ColorParameter(color)));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.LineWidth, new CommandParameter(0, DefaultLineWidth));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.MiterLimit, new CommandParameter(0, DefaultMiterLimit));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.LineJoin, new CommandParameter(0, new IntegerParameter(LineJoinMapper.ajdf(LineJoin.Miter))));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.StartCap, new CommandParameter(0, new IntegerParameter(LineCapMapper.anzc(LineCap.Flat))));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.EndCap, new CommandParameter(0, new IntegerParameter(LineCapMapper.anzc(LineCap.Flat))));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.DashCap, new CommandParameter(0, new IntegerParameter(0)));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.FillOpacity, new CommandParameter(0, DefaultUnit));
		DrawCommandRenderer.defaultCommand.ftiv(RenderCommand.CommandType.StrokeOpacity, new CommandParameter(0, DefaultUnit));
		Stack<RenderCommand> stack = new Stack<RenderCommand>();
		stack.Push(DrawCommandRenderer.defaultCommand.ftiw());
		commandStacks.Add(0, stack);
	}

	internal override void ProcessCommand(CommandParameter parameter)
	{
		gmrh().bypc();
		// Codes above 256 are folded down by 256, so 262 is handled as 6; 256 itself is left as is
		// and matches no case.
		int num = parameter.ajnv();
		bool flag = num > 256;
		if (flag)
		{
			num -= 256;
		}
		switch (num)
		{
		case 6:
		{
			RenderCommand command = (RenderCommand)parameter.ajnw();
			ApplyCommand(command);
			break;
		}
		case 12:
		{
			ShapeNode shapeNode = (ShapeNode)parameter.ajnw();
			BoundsSize size = (BoundsSize)shapeNode.__ne8ae4091344203c5c8b05475();
			// The name is kept once even if the same shape is drawn several times.
			bool flag2 = !usedNames.Contains(shapeNode.fbgs());
			if (flag2)
			{
				usedNames.Add(shapeNode.fbgs());
			}
			// The shape is anchored at the current position moved up by eynr; its height covers
			// eynr plus eyns.
			PointF location = new PointF((float)((double)gmrj() * positionScale), (float)((double)(gmrl() - size.eynr) * positionScale));
			SizeF extent = new SizeF((float)((double)size.eynq * positionScale), (float)((double)(size.eynr + size.eyns) * positionScale));
			ShapeDefinitions.ShapeKind kind = shapeNode.fbgt().bwuz();
			// Kinds other than Drawing and Image draw nothing.
			switch (kind)
			{
			case ShapeDefinitions.ShapeKind.Drawing:
				gmrf().__n9bd528df579b866ec552c568(location, extent, ((bvx)shapeNode.fbgt()).awkx());
				break;
			case ShapeDefinitions.ShapeKind.Image:
			{
				ImageShape imageShape = (ImageShape)shapeNode.fbgt();
				gmrf().__n963fdcd80800f0cf25b65cfc(location, extent, imageShape.cwqz(), imageShape.cwra(), shapeNode.fbgu());
				break;
			}
			}
			break;
		}
		case 14:
		{
			// The group remembers the depth at which it opened, so bounds are only started and
			// ended at that depth.
			RenderGroup group = (RenderGroup)parameter.ajnw();
			groupStack.Push(group);
			group.cyte(groupDepth);
			BeginGroupBounds(group, gmrp());
			break;
		}
		case 15:
		{
			bool flag4 = groupStack.Count == 0;
			if (flag4)
			{
				gmre().gixl(StringTable.gqox(-1694743626)).fsua(StringTable.gqox(-1694743671)).fstx(StringTable.gqox(-1694743558))
					.fsua(StringTable.gqox(-1694743577))
					.fstw('?');
				gmre().gixm();
				gmre().gixt(true);
			}
			// The innermost open group is closed, and its last rectangle is finished before it is
			// popped.
			RenderGroup group = groupStack.Peek();
			EndGroupBounds(group, gmrp());
			bool flag5 = groupDepth != group.cytd();
			if (flag5)
			{
				gmre().gipg().fstt()
					.fstx(StringTable.gqox(-1694743598))
					.fsua(StringTable.gqox(-1694743671))
					.fstx(StringTable.gqox(-1694743755))
					.fsua(StringTable.gqox(-1694743577))
					.fstt();
			}
			groupStack.Pop();
			break;
		}
		case 17:
		{
			// Text is drawn only when the current target implements ITextMeasurer, and the region
			// it adds is a fixed 10 by 10 box keyed by gmri() + 1.
			if (gmrf() is ITextMeasurer measurer)
			{
				TextRun2 textRun = (TextRun2)parameter.ajnw();
				measurer.DrawString(textRun.cwrd(), new PointF((float)((double)gmrj() * positionScale), (float)((double)gmrl() * positionScale)));
				measurer.AddRegion(gmri() + 1, new RectangleF(0f, 0f, 10f, 10f));
			}
			break;
		}
		case 55:
		{
			StateChange stateChange = (StateChange)parameter.ajnw();
			StateOperation operation = stateChange.gesa();
			bool flag3;
			switch (operation)
			{
			// Set replaces the top entry in place, so the depth of the stack does not change.
			case StateOperation.Set:
				commandStacks[stackLevel].Pop();
				commandStacks[stackLevel].Push((RenderCommand)stateChange);
				break;
			case StateOperation.Push:
				commandStacks[stackLevel].Push((RenderCommand)stateChange);
				break;
			case StateOperation.Pop:
				// With one entry left, only the base state remains, so the Pop is reported instead
				// of emptying the stack.
				flag3 = commandStacks[stackLevel].Count == 1;
				if (flag3)
				{
					WriteComment(string.Format(StringTable.gqox(-1694743975), stackLevel));
				}
				else
				{
					commandStacks[stackLevel].Pop();
				}
				break;
			}
			// Whatever the operation, the new top entry is applied in full, so its settings
			// replace the ones from the popped or replaced entry.
			ApplyCommand(commandStacks[stackLevel].Peek());
			break;
		}
		case 64:
		case 65:
		{
			// Built from the unfolded code, so a value such as 320 reaches the RenderCommand
			// rather than 64.
			RenderCommand command = new RenderCommand(parameter.ajnv(), parameter, true);
			ApplyCommand(command);
			break;
		}
		}
	}

	private void BeginGroupBounds(RenderGroup group, BoundsSize size)
	{
		// Does nothing unless the current depth is the one the group opened at.
		bool flag = group.cytd() != groupDepth;
		if (!flag)
		{
			bool flag2 = !groupBounds.TryGetValue(group, out var rectangles);
			if (flag2)
			{
				rectangles = new List<Rectangle>();
				groupBounds.Add(group, rectangles);
			}
			// Starts a zero-size rectangle whose top is the current y minus the group's own eynr,
			// or the given eynr when the group's value is the eynp sentinel.
			rectangles.Add(new Rectangle(gmrj(), gmrl() - ((group.cysv().eynr != BoundsSize.eynp) ? group.cysv().eynr : size.eynr), 0, 0));
		}
	}

	private void EndGroupBounds(RenderGroup group, BoundsSize size)
	{
		bool flag = group.cytd() != groupDepth;
		if (!flag)
		{
			bool flag2 = !groupBounds.TryGetValue(group, out var rectangles);
			if (!flag2)
			{
				// The rectangle is grown by this padding on every side; with X 100, current x 160
				// and padding 5, it becomes X 95 and width 60 + 10 = 70.
				int num = gmre().cbmf(LayoutKey.Padding);
				Rectangle rectangle = rectangles[rectangles.Count - 1];
				rectangles[rectangles.Count - 1] = new Rectangle(rectangle.X - num, rectangle.Y - num, ((group.cysv().eynq != BoundsSize.eynp) ? group.cysv().eynq : (gmrj() - rectangle.X)) + 2 * num, ((group.cysv().eynr != BoundsSize.eynp) ? group.cysv().eynr : size.eynr) + ((group.cysv().eyns != BoundsSize.eynp) ? group.cysv().eyns : size.eyns) + 2 * num);
			}
		}
	}

	protected override void UpdateLayout(BoundsSize size)
	{
		// Each offset adds a layout setting to a value from gmre().
		gmrw(gmre().cbmf(LayoutKey.OffsetX) + gmre().giui());
		gmry(gmre().cbmf(LayoutKey.OffsetY) + gmre().giuj());
		gmrs(gmre().cbmf(LayoutKey.Width));
		// A zero width means none was set, so it is derived: eynq 200 with gmrv() 10 gives 220.
		bool flag = gmrr() == 0;
		if (flag)
		{
			gmrs(size.eynq + 2 * gmrv());
		}
		gmru(gmre().cbmf(LayoutKey.Height));
		bool flag2 = gmrt() == 0;
		if (flag2)
		{
			// Height is derived the same way, from eynr plus eyns plus twice gmrx().
			gmru(size.eynr + size.eyns + 2 * gmrx());
		}
	}

	protected override void UpdateExtent(BoundsSize size)
	{
		gmrk(gmrv());
		gmrm(size.eynr + gmrx());
	}

	protected override void __naac0cbee22d28288a7100ae5()
	{
		// With girm() at 1000, lineScale is exactly FixedScale, so a line width of 65536 becomes
		// 1.0.
		lineScale = FixedScale * gmre().girm() / 1000d;
		positionScale = PointScale * gmre().girm() / 1000d;
	}

	protected override void OnBeginRender()
	{
		base.OnBeginRender();
		savedStates.Clear();
		// The current top of the command stack is reapplied when each render starts.
		currentCommand = commandStacks[stackLevel].Peek();
		ApplyCommandSettings(currentCommand);
		usedNames.Clear();
	}

	protected override void OnEndRender()
	{
		base.OnEndRender();
		// Group outlines are drawn before the used names are written.
		DrawGroupBounds();
		foreach (string name in usedNames)
		{
			gmre().gipg().fstw(' ').fstw('<').fstx(name)
				.fstw('>');
		}
	}

	protected override void ClearGroupBounds()
	{
		base.ClearGroupBounds();
		groupBounds.Clear();
	}

	protected override void EnterGroup()
	{
		groupDepth++;
		// groupStack enumerates innermost first, so reversing it starts rectangles from the
		// outermost group inward.
		List<RenderGroup> groups = new List<RenderGroup>(groupStack);
		groups.Reverse();
		foreach (RenderGroup group in groups)
		{
			BeginGroupBounds(group, (BoundsSize)gmrn());
		}
		// Re-entering the marked depth starts the runnable again after a deeper group has stopped
		// it.
		bool flag = groupDepth == markedDepth;
		if (flag)
		{
			IRunnable runnable = gmrf() as IRunnable;
			if (runnable != null)
			{
				StartRunnable(runnable);
			}
		}
	}

	protected override void LeaveGroup()
	{
		List<RenderGroup> groups = new List<RenderGroup>(groupStack);
		groups.Reverse();
		foreach (RenderGroup group in groups)
		{
			EndGroupBounds(group, (BoundsSize)gmrn());
		}
		groupDepth--;
		// Leaving below the marked depth stops the runnable, which stays stopped until EnterGroup
		// returns to that depth.
		bool flag = groupDepth < markedDepth;
		if (flag)
		{
			IRunnable runnable = gmrf() as IRunnable;
			if (runnable != null)
			{
				StopRunnable(runnable);
			}
		}
	}

	private void DrawGroupBounds()
	{
		foreach (RenderGroup group in groupBounds.Keys)
		{
			if (!groupBounds.TryGetValue(group, out var rectangles))
			{
				continue;
			}
			foreach (Rectangle rectangle in rectangles)
			{
				// Rectangles with zero or negative width or height are skipped, such as one opened
				// but never grown.
				bool flag = rectangle.Width <= 0 || rectangle.Height <= 0;
				if (!flag)
				{
					using (Pen pen = new Pen(group.cysx().azve(), (float)((double)group.cysz().djkv() * lineScale)))
					{
						gmrf().__n801646f4141e51355cda4a5e(new RectangleF((float)((double)rectangle.Left * positionScale), (float)((double)rectangle.Top * positionScale), (float)((double)rectangle.Width * positionScale), (float)((double)rectangle.Height * positionScale)), pen, group.cytb().__n2292004c2718888d671d6ee3());
					}
				}
			}
		}
		// Clearing after drawing keeps outlines from being drawn again on a later render.
		groupBounds.Clear();
	}

	private void ApplyCommand(RenderCommand command)
	{
		// The command is drawn relative to the current position unless ftis() is true.
		PushOriginTransform(command.ftis());
		// When the settings succeed, the translation is undone; when a RestoreState found nothing
		// saved, an error is reported and the translation is left in place.
		bool flag = ApplyCommandSettings(command);
		if (flag)
		{
			PopOriginTransform();
			return;
		}
		gmre().gixl(StringTable.gqox(-1694743802)).fstx(StringTable.gqox(-1694743707));
		gmre().gixm(StringTable.gqox(-1694743722), true);
		gmre().gixo();
	}

	private void PushOriginTransform(bool skip)
	{
		bool flag = skip;
		if (!flag)
		{
			// A translation to the current position is stored so PopOriginTransform can undo it.
			originTransform = new Matrix(1f, 0f, 0f, 1f, (float)((double)gmrj() * positionScale), (float)((double)gmrl() * positionScale));
			gmrf().__ndb8764dfe8f0214cf31d1621(originTransform);
		}
	}

	private void PopOriginTransform()
	{
		bool flag = originTransform == null;
		if (!flag)
		{
			// Undone by applying the negated offsets rather than resetting the transform, so other
			// transforms applied in between are kept.
			gmrf().__ndb8764dfe8f0214cf31d1621(new Matrix(1f, 0f, 0f, 1f, 0f - originTransform.Elements[4], 0f - originTransform.Elements[5]));
			originTransform = null;
		}
	}

	protected override void HandleMarker(MarkerKind marker)
	{
		// A marker only has effect when gmrf().ccxd().eifa() is true and the current target
		// implements IRunnable.
		IRunnable runnable = ((!gmrf().ccxd().eifa()) ? null : (gmrf() as IRunnable));
		if (runnable == null)
		{
			return;
		}
		// Nested Begin markers are ignored while one is active, and an End only counts at the
		// depth where its Begin was seen.
		bool flag = marker == MarkerKind.Begin && markedDepth < 0;
		if (flag)
		{
			markedDepth = groupDepth;
			StartRunnable(runnable);
			return;
		}
		bool flag2 = marker == MarkerKind.End && markedDepth == groupDepth;
		if (flag2)
		{
			StopRunnable(runnable);
			markedDepth = -1;
		}
	}

	private void StartRunnable(IRunnable runnable)
	{
		gmrh().bypc();
		runnable.__n7bbeb4cc8588e11ad34733dc();
	}

	private void StopRunnable(IRunnable runnable)
	{
		gmrh().bypc();
		runnable.Stop();
	}

	protected override void OnBeginPage()
	{
		ContentStreamParser parser = (ContentStreamParser)gmrd();
		parser.RefreshSignature();
		bool flag = parser.GetCachedSignature() > 0;
		if (flag)
		{
			gmrg(new DefaultState());
		}
		base.OnBeginPage();
	}

	private void SaveState()
	{
		gmrh().bypc();
		// The current target is saved and replaced by the object its __n101f2802bc713725f577461e
		// call returns.
		savedStates.Push(gmrf());
		gmrg(gmrf().__n101f2802bc713725f577461e());
	}

	private bool RestoreState()
	{
		// With nothing saved, false is returned and no calls are made.
		bool flag = savedStates.Count == 0;
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			gmrh().bypc();
			gmrf().__nbb5914d88ea209de1560c77f();
			gmrg(savedStates.Pop());
			result = true;
		}
		return result;
	}

	private bool ApplyCommandSettings(RenderCommand command)
	{
		bool result = true;
		// ftit() and ftiu() are parallel lists, read by the same index, so they must have the same
		// length and order.
		for (int i = 0; i < command.ftit().Count; i++)
		{
			CommandParameter parameter = command.ftiu()[i];
			switch (command.ftit()[i])
			{
			case RenderCommand.CommandType.SaveState:
				SaveState();
				break;
			case RenderCommand.CommandType.RestoreState:
				// A failed restore makes the whole result false, but the remaining entries are
				// still applied.
				result &= RestoreState();
				break;
			case RenderCommand.CommandType.StrokeColor:
			{
				bool flag3 = gmrf().__n3b1ef05684108bdca598d5ec() == null;
				if (flag3)
				{
					// With no pen yet, a new one is made; otherwise only the colour changes,
					// keeping width and caps already set.
					gmrf().__n20575fc3d8c7fa80c3fbca7f(new Pen(new SolidBrush(((ColorParameter)parameter.ajnw()).azve())));
				}
				else
				{
					gmrf().__n3b1ef05684108bdca598d5ec().Color = ((ColorParameter)parameter.ajnw()).azve();
				}
				break;
			}
			case RenderCommand.CommandType.FillColor:
				gmrf().__n0ac225af5741db9be143de4a(new SolidBrush(((ColorParameter)parameter.ajnw()).azve()));
				break;
			case RenderCommand.CommandType.LineWidth:
			case RenderCommand.CommandType.LineJoin:
			case RenderCommand.CommandType.MiterLimit:
			case RenderCommand.CommandType.StartCap:
			case RenderCommand.CommandType.EndCap:
			case RenderCommand.CommandType.DashCap:
			case RenderCommand.CommandType.DashPattern:
			{
				bool flag = gmrf().__n3b1ef05684108bdca598d5ec() == null;
				if (flag)
				{
					// A pen with Color.Empty is created so that pen properties can be set before
					// any stroke colour arrives.
					gmrf().__n20575fc3d8c7fa80c3fbca7f(new Pen(Color.Empty));
				}
				switch (command.ftit()[i])
				{
				case RenderCommand.CommandType.LineWidth:
					gmrf().__n3b1ef05684108bdca598d5ec().Width = (float)((double)((FixedValue)parameter.ajnw()).djkv() * lineScale);
					break;
				case RenderCommand.CommandType.LineJoin:
					gmrf().__n3b1ef05684108bdca598d5ec().LineJoin = LineJoinMapper.ajdg(((IntegerParameter)parameter.ajnw()).exiu());
					break;
				case RenderCommand.CommandType.MiterLimit:
					gmrf().__n3b1ef05684108bdca598d5ec().MiterLimit = (float)((double)((FixedValue)parameter.ajnw()).djkv() * lineScale);
					break;
				case RenderCommand.CommandType.StartCap:
					gmrf().__n3b1ef05684108bdca598d5ec().StartCap = LineCapMapper.anzd(((IntegerParameter)parameter.ajnw()).exiu());
					break;
				case RenderCommand.CommandType.EndCap:
					gmrf().__n3b1ef05684108bdca598d5ec().EndCap = LineCapMapper.anzd(((IntegerParameter)parameter.ajnw()).exiu());
					break;
				case RenderCommand.CommandType.DashCap:
					// Only the value 1 gives a round dash cap; every other value gives a flat one.
					gmrf().__n3b1ef05684108bdca598d5ec().DashCap = ((((IntegerParameter)parameter.ajnw()).exiu() != 1) ? DashCap.Flat : DashCap.Round);
					break;
				case RenderCommand.CommandType.DashPattern:
				{
					DashParameter dashParameter = (DashParameter)parameter.ajnw();
					bool flag2 = dashParameter.ekix().Length == 0;
					// An empty dash array means a solid line.
					if (flag2)
					{
						gmrf().__n3b1ef05684108bdca598d5ec().DashStyle = DashStyle.Solid;
					}
					else
					{
						gmrf().__n3b1ef05684108bdca598d5ec().DashPattern = dashParameter.ekiz(lineScale);
						gmrf().__n3b1ef05684108bdca598d5ec().DashOffset = (float)((double)dashParameter.ekiy() * lineScale);
						gmrf().__n3b1ef05684108bdca598d5ec().DashStyle = DashStyle.Custom;
					}
					break;
				}
				}
				break;
			}
			case RenderCommand.CommandType.FillOpacity:
				// Opacity is a fixed value over 65536, so DefaultUnit gives 1.0 and 32768 gives
				// 0.5.
				gmrf().__n0a82619b86a5d744d8f98093(((FixedValue)parameter.ajnw()).djkv() / 65536f);
				break;
			case RenderCommand.CommandType.StrokeOpacity:
				gmrf().__n81ebcbc80cf117f1c9c8dffb(((FixedValue)parameter.ajnw()).djkv() / 65536f);
				break;
			case RenderCommand.CommandType.Transform:
			{
				Matrix matrix = ((TransformParameter)parameter.ajnw()).cpsp();
				// The four linear parts are fixed values divided by 65536, while the translation
				// parts use lineScale like other lengths.
				gmrf().__ndb8764dfe8f0214cf31d1621(new Matrix(matrix.Elements[0] / 65536f, matrix.Elements[1] / 65536f, matrix.Elements[2] / 65536f, matrix.Elements[3] / 65536f, (float)((double)matrix.Elements[4] * lineScale), (float)((double)matrix.Elements[5] * lineScale)));
				break;
			}
			case RenderCommand.CommandType.Clip:
				gmrf().__n6b8183dddf219fd91b4cb5fb(ScalePath((PathParameter)parameter.ajnw()));
				break;
			case RenderCommand.CommandType.Path:
				DrawPath((PathParameter)parameter.ajnw());
				break;
			}
		}
		return result;
	}

	private GraphicsPath ScalePath(PathParameter pathParameter)
	{
		PathData pathData = pathParameter.gfzn().PathData;
		GraphicsPath result;
		// An empty input gives a fresh empty path that keeps only the fill mode.
		if (pathData.Points.Length == 0)
		{
			result = new GraphicsPath(pathParameter.gfzn().FillMode);
		}
		else
		{
			PointF[] array = new PointF[pathData.Points.Length];
			byte[] array2 = new byte[pathData.Types.Length];
			for (int i = 0; i < pathData.Points.Length; i++)
			{
				// Points are scaled by lineScale and point types are copied unchanged, so the path
				// keeps its shape.
				array[i] = new PointF((float)((double)pathData.Points[i].X * lineScale), (float)((double)pathData.Points[i].Y * lineScale));
				array2[i] = pathData.Types[i];
			}
			GraphicsPath obj = new GraphicsPath(array, array2)
			{
				FillMode = pathParameter.gfzn().FillMode
			};
			result = obj;
		}
		return result;
	}

	private void DrawPath(PathParameter pathParameter)
	{
		GraphicsPath path = ScalePath(pathParameter);
		// A path with no flags is used as a clip; Fill and Stroke are tested separately, so one
		// path can be filled and then stroked.
		bool flag = pathParameter.gfzl() == PathFlags.None;
		if (flag)
		{
			gmrf().__n6b8183dddf219fd91b4cb5fb(path);
		}
		bool flag2 = (pathParameter.gfzl() & PathFlags.Fill) == PathFlags.Fill;
		if (flag2)
		{
			gmrf().__n51063c378f6bcb990c67a3b5(path);
		}
		bool flag3 = (pathParameter.gfzl() & PathFlags.Stroke) == PathFlags.Stroke;
		if (flag3)
		{
			gmrf().__n51d2c9abc73c836dee175f13(path);
		}
	}

	private void WriteComment(string text)
	{
		gmre().gipg().fstt()
			.fstt()
			.fstz(string.Format(StringTable.gqox(-1694744425), text))
			.fstt();
	}
}
