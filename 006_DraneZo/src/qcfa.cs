/*
 * Groups several small, separate pieces. Some are content actions that read operands from an
 * EvalStack and change canvas state. One is a stepwise runner that runs a procedure between
 * consecutive glyph codes, and another builds one reader per node item according to the item's
 * index. The rest are a computed read-only text resource and a lazily created FontManager
 * singleton whose methods all go through the shared instance and its font cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable()]
internal sealed class SupportedTypeFilter : ActionRegistry3
{
	/// <summary>
	/// Starts false for every new object, so the constructor always sets AcceptedTypes.
	/// </summary>
	private bool initialized;
	public SupportedTypeFilter() : base()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public override string GetName()
	{
		return "alternateImage";
	}

	private void InitializeTypes()
	{
		AcceptedTypes = new Type[] {
							 typeof(IntegerValue)
						 };
	}

	public override bool Execute(EvalStack a)
	{
		// The integer operand is converted with CanvasState2.ToLineJoin and stored as the stroke
		// join.
		IntegerValue lineJoinValue = a.PeekAsIntValue();
		a.GetCanvasState().SetStrokeJoin(CanvasState2.ToLineJoin(lineJoinValue.GetInt()));
		return true;
	}
}

[Serializable()]
internal sealed class GradientBrushAction : TextSegment4
{
	private ValueList3 procedure;
	private bool procedurePushed;

	/// <summary>
	/// index starts at -1 and procedurePushed at true, so the first step skips the translation and
	/// dispatches glyph code 0.
	/// </summary>
	private GradientBrushAction(ValueList3 xObject, string name, int oiType, TextRunBuilder2 mtx) : base(name, 1d, 1d, oiType, mtx)
	{
		procedure = xObject;
		index = -1;
		procedurePushed = true;
	}

	public override string GetKind()
	{
		return "form";
	}

	/// <summary>
	/// Runs one step per call, returning false while more steps follow and true when finished or
	/// after reporting an error. With glyph codes [a, b] the calls go: dispatch a; translate and
	/// push a, b and the procedure; dispatch b; translate, find no next pair, then finish.
	/// </summary>
	public override bool ThrowUnsupported(EvalStack a)
	{
		CanvasState2 qiSource = a.GetCanvasState();

		// With no procedure held, this is the setup step: it needs a list operand, a segment
		// operand and a current point, and it replaces the top of the execution stack with a new
		// instance that holds the procedure.
		if (procedure == null)
		{
			if (!a.MatchesTypes(typeof(ValueList3), typeof(TextSegment6)))
			{
				DocumentItem.ReportError(a, new UnsupportedError());
				return true;
			}

			PointF? point = qiSource.GetCurrentPoint();
			if (!point.HasValue)
			{
				DocumentItem.ReportError(a, new PlaceholderOperator());
				return true;
			}
			float offsetX = point.Value.X;
			float offsetY = point.Value.Y;
			string name = a.PeekAsArrayRef().GetString();
			ValueList3 xObject = a.PeekAsOperation();
			float[] m = qiSource.GetConfigSection().GetEntry("Matrix").ToFloatArray();
			// The form matrix takes its first four entries from the configured Matrix and uses the
			// current point as its translation; the same matrix is concatenated onto the canvas
			// state.
			Matrix formMatrix = new Matrix(m[0], m[1], m[2], m[3], offsetX, offsetY);
			int duplicateIndex = qiSource.GetConfigSection().GetDefaultInt();
			TextRunBuilder2 gt = null;
			// A run builder is created only when the configured default integer is 0; otherwise
			// the new instance gets null.
			if (duplicateIndex == 0)
			{
				gt = new TextRunBuilder2(offsetX, offsetY, formMatrix);
			}
			a.GetExecutionStack().Pop();
			((ObjectList)a.GetExecutionStack()).Push(new GradientBrushAction(xObject, name, duplicateIndex, gt));

			a.PushDefaultTimestamp();
			qiSource.ConcatMatrix(formMatrix);
			return false;
		}

		// Between dispatches the canvas is translated by the origin and, if another code follows,
		// the current and next codes are pushed with the procedure so it runs before the next
		// step.
		if (!procedurePushed)
		{
			double translateX = origin.X;
			double translateY = origin.Y;

			a.GetCanvasState().Translate(translateX, translateY);
			if (index < glyphCodes.Length - 1)
			{
				int start = glyphCodes[index];
				int end = glyphCodes[index + 1];
				a.Push(start);
				a.Push(end);

				((ObjectList)a.GetExecutionStack()).Push(procedure);
				procedurePushed = true;
				return false;
			}
		}
		index++;
		// Once every code has been dispatched, the collected runs are finished and rendered when
		// mode is 0 and runs exist; otherwise the node is popped.
		if (index >= glyphCodes.Length)
		{
			if (mode == 0 && runBuilder.GetRuns() != null)
			{
				runBuilder.Finish();
				RenderLines(a, mode);
				runBuilder = null;
			}
			else
			{
				a.PopNode();
			}

			return true;
		}

		int number = glyphCodes[index];
		DispatchCode(a, number);
		procedurePushed = false;
		return false;
	}
}

internal sealed class CellBuilder : FlagEnforcingBase
{
	private IPathFactory pathFactory;

	internal CellBuilder(OffsetBase offsetBase, OpenTypeTableKind tableKind, IPathFactory factory, int taw) : base(offsetBase, tableKind, taw)
	{
		pathFactory = factory;
	}

	/// <summary>
	/// Creates one reader per node item, passing the stored path factory. Index 2 needs an
	/// ItemCollection9 and index 3 an ItemGroup; a wrong item type throws BuildException and any
	/// other index throws ParseException6. An empty item list gives an empty array.
	/// </summary>
	protected override void EnsureChildren()
	{
		children = new IReader[node.GetItems().Count];
		for (int i = 0; i < node.GetItems().Count; i++)
		{
			int type = node.GetItems()[i].GetIndex();
			switch (type)
			{
				case 2:
					{
						ItemCollection9 kit = node.GetItems()[i] as ItemCollection9;
						if (kit == null)
							throw new BuildException(String.Format("Error in {0}.  Provided factory does not match document's factory type.", node.GetName()));
						children[i] = new CollectionReader(kit, node, scope, pathFactory);
						break;
					}
				case 3:
					{
						ItemGroup group = node.GetItems()[i] as ItemGroup;
						if (group == null)
							throw new BuildException(String.Format("Error in {0}.  Provided factory does not match document's factory type.", node.GetName()));
						children[i] = new GroupReader(group, node, scope, pathFactory);
						break;
					}
				default:
					{
						throw new ParseException6(String.Format("Error in {0}.  Provided document is of unrecognized document type ({1}).", node.GetName(), node.GetItems()[i].GetIndex()));
					}
			}
		}
	}
}

internal sealed class TextSegment3 : ResourceBase
{
	public TextSegment3(string kmr, ActionBase3 eir)
	{
		name = kmr;
		owner = eir;
		isReadOnly = true;
		isComputed = true;
	}

	/// <summary>
	/// Text is recomputed from the formatter's result, matching the read-only and computed flags
	/// set in the constructor.
	/// </summary>
	public override void RefreshText()
	{
		var result = Formatter.Evaluate(this);
		text = result.ToString();
	}

	/// <summary>
	/// Changes are ignored; the text only changes through RefreshText.
	/// </summary>
	public override void OnChanged(ActionBase3 eir)
	{
	}
}

internal sealed class FontManager : FontFactory
{
	private static volatile FontManager instance;
	private static readonly object syncRoot = new object();

	/// <summary>
	/// Double-checked locking: the volatile field lets the unlocked read see a fully built
	/// instance, and the second check inside the lock stops two threads from each creating one.
	/// </summary>
	public static FontManager GetInstance()
	{
		if (instance != null)
			return instance;

		lock (syncRoot)
		{
			if (instance == null)
				instance = new FontManager();
		}

		return instance;
	}

	protected override IFontFactory CreateTextLayout(StreamSource[] sources)
	{
		return new FontRegistry2(sources);
	}

	public TransformedFont GetTransformedFont(string fontName, float size, System.Drawing.FontStyle style)
	{
		// These overloads call the shared instance rather than this object, and the shorter ones
		// default to size 1 and regular style.
		return new TransformedFont(instance.CreateFont(fontName, size, style), false);
	}

	public TransformedFont GetTransformedFont(string fontName, System.Drawing.FontStyle style)
	{
		return new TransformedFont(instance.CreateFont(fontName, 1f, style), false);
	}

	public TransformedFont GetTransformedFont(string fontName)
	{
		return new TransformedFont(instance.CreateFont(fontName, 1f, System.Drawing.FontStyle.Regular), false);
	}

	/// <summary>
	/// Resolves font data by name, style and encoding, then wraps it with the requested size and
	/// the resolved font name.
	/// </summary>
	public override StyledFont CreateFontEntry(string s, float fontSize, System.Drawing.FontStyle fontStyle, string encodingName)
	{
		FontData2 fm = instance.ResolveFont(s, fontStyle, encodingName);
		return new StyledFont(fontSize, fm.GetFontName(), fm);
	}

	public ConfigSection GetFontFamilies()
	{
		// This cast and those below assume the font cache is a FontRegistry2, the type
		// CreateTextLayout returns.
		return ((FontRegistry2)instance.GetFontCache()).NameCache();
	}

	internal Dictionary2<string, NamedLookup> GetGlyphMap()
	{
		return ((FontRegistry2)instance.GetFontCache()).Families();
	}

	internal FontRegistry2 GetEngine()
	{
		return (FontRegistry2)instance.GetFontCache();
	}

	internal void Configure(string[] series, bool loadNotEmbeddedStandartTypeFonts, bool throwExceptionOnFail, IList<System.Exception> exceptionList)
	{
		// Paths are set first; the two flags are then written onto the cached FontRegistry2 rather
		// than kept here.
		SetPaths(series, loadNotEmbeddedStandartTypeFonts);
		((FontRegistry2)instance.GetFontCache()).IsLoaded = throwExceptionOnFail;
		((FontRegistry2)instance.GetFontCache()).Errors = exceptionList;
	}
}

[Serializable()]
internal sealed class ExpressionCommand : ProviderRegistry
{
	public override string GetName()
	{
		return "invalidContent";
	}

	public override bool Execute(EvalStack a)
	{
		// Pushes the canvas state's current effects as a DocumentItem and always reports
		// completion.
		a.Push((DocumentItem)a.GetCanvasState().GetEffects());
		return true;
	}
}
