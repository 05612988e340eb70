/*
 * Gathers small helpers used while rendering and writing PDF output. ConformanceLevelTask maps a
 * font's lowercased name and its bold and italic flags to a family row and a style column of
 * LevelNames, then writes a font object through a DataSession logger. BidiEmbeddingSpan wraps its
 * children's text in Unicode directional control characters. FormulaEvaluation derives a value
 * from a style value and a percentage. The remaining types hold layout, clip and resource state,
 * build continue nodes without mutating existing ones, and format metadata elements or write fixed
 * stream filter entries.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DraneZo.Forms;
using Aspose.Rendering.Pdf;
using Aspose.Rendering.Pdf.Fonts.OpenType;
using Aspose.Rendering.Pdf.Fonts.OpenType.OpenTypeFileFragments;
using Aspose.Rendering.Pdf.Text;
using Aspose.Rendering.Pdf.Forms;

internal sealed class SaveDocumentTask : GuardedOperation
{
	protected override void Execute()
	{
		// The context is cast with as, so a context that is not a popup annotation yields null and
		// the next line throws NullReferenceException.
		Annotation.PopupAnnotation popupAnnotation = GetContext() as Annotation.PopupAnnotation;
		PathElement pathElement = PathElement.FromRectangle(popupAnnotation.GetRectangle(), true);
		// One path element built from the annotation rectangle is used both as the clip and as the
		// added path, so the two always cover the same area.
		GetCurrentHandler().SetClipPath(pathElement);
		GetCurrentHandler().AddPath(pathElement);
	}
}

internal sealed class ConformanceLevelTask : TextLayoutBase
{
	public ConformanceLevelTask(DataSession session, string objectName, ProjectSink sink)
	{
		this.session = session;
		this.objectName = objectName;
		this.sink = sink;
	}

	/// <summary>
	/// The font object is written as keyed entries between BeginObject and Release, so Release must
	/// come after the last Write. When no family matches, the font's own descriptor name is
	/// written; otherwise the name comes from LevelNames. For example, a bold italic font whose
	/// name matches the first substring gets family 1 and style 3, so LevelNames[1][3] is written.
	/// </summary>
	protected internal override void LoadGlyphs()
	{
		int styleIndex = GetStyleIndex(this.GetFont());
		int familyIndex = GetFamilyIndex(this.GetFont());
		ScopedLogger logger = this.session.BeginObject(this.objectName);
		logger.Write(StringTable5.Lookup(-844737472), this.session.CreateReference(StringTable5.Lookup(-844735422)));
		// Family -1 means no known substring matched, and a different reference value is written
		// for the same key.
		if (familyIndex == -1)
		{
			logger.Write(StringTable5.Lookup(-845039016), this.session.CreateReference(StringTable5.Lookup(-844715431)));
		}
		else
		{
			logger.Write(StringTable5.Lookup(-845039016), this.session.CreateReference(StringTable5.Lookup(-844715623)));
		}
		logger.Write(StringTable5.Lookup(-844739806), this.session.CreateReference(this.objectName));
		if (familyIndex == -1)
		{
			logger.Write(StringTable5.Lookup(-845039071), this.session.CreateReference(this.GetFont().GetFont().GetDescriptor().GetName()));
		}
		else
		{
			// GetStyleIndex returns 0 for the one-entry rows 3 and 4, so the style index stays
			// inside each row.
			logger.Write(StringTable5.Lookup(-845039071), this.session.CreateReference(LevelNames[familyIndex][styleIndex]));
		}
		// The last entry refers to the owner through the sink rather than the session.
		logger.Write(StringTable5.Lookup(-844877449), this.sink.GetReference(this.GetOwner(), ReferenceOptions.GetDefault()));
		this.session.Release(logger);
	}

	protected internal override void BindCharMap(IValueFormatter formatter)
	{
	}

	/// <summary>
	/// Lowercases the font name and returns true when it contains any of five substrings. These are
	/// the first five that GetLevelIndex checks, so a name that matches only GetLevelIndex's sixth
	/// substring gets level 4 there but false here.
	/// </summary>
	public static bool IsConformanceRequested(ClipRegion2 region)
	{
		string name = region.GetFont().GetFontName().ToLower();
		return name.IndexOf(StringTable5.Lookup(-844715407), StringComparison.Ordinal) >= 0 || name.IndexOf(StringTable5.Lookup(-844715297), StringComparison.Ordinal) >= 0 || name.IndexOf(StringTable5.Lookup(-844715486), StringComparison.Ordinal) >= 0 || name.IndexOf(StringTable5.Lookup(-844715379), StringComparison.Ordinal) >= 0 || name.IndexOf(StringTable5.Lookup(-845041246), StringComparison.OrdinalIgnoreCase) >= 0;
	}

	private static int GetFamilyIndex(FontInstance font)
	{
		return GetLevelIndex(font.GetFont().GetFontName().ToLower());
	}

	/// <summary>
	/// The checks run in a fixed order and the first match wins, so a name containing two
	/// substrings gets the earlier one's index. The indices do not follow the check order: the
	/// third substring returns 0 and the first returns 1. The comparisons are ordinal, so callers
	/// pass an already lowercased name, as GetFamilyIndex does.
	/// </summary>
	public static int GetLevelIndex(string name)
	{
		if (name.IndexOf(StringTable5.Lookup(-844715407), StringComparison.Ordinal) >= 0)
		{
			return 1;
		}
		if (name.IndexOf(StringTable5.Lookup(-844715297), StringComparison.Ordinal) >= 0)
		{
			return 2;
		}
		if (name.IndexOf(StringTable5.Lookup(-844715486), StringComparison.Ordinal) >= 0)
		{
			return 0;
		}
		if (name.IndexOf(StringTable5.Lookup(-844715379), StringComparison.Ordinal) >= 0)
		{
			return 3;
		}
		if (name.IndexOf(StringTable5.Lookup(-845041246), StringComparison.Ordinal) >= 0 || name.IndexOf(StringTable5.Lookup(-845041229), StringComparison.Ordinal) >= 0)
		{
			return 4;
		}
		return -1;
	}

	/// <summary>
	/// Returns -1 when no family matches and 0 for one-entry families, whatever the flags.
	/// Otherwise it returns 0 for regular, 1 for bold, 2 for italic and 3 for bold italic, which is
	/// the column order of LevelNames.
	/// </summary>
	private static int GetStyleIndex(FontInstance font)
	{
		int familyIndex = GetFamilyIndex(font);
		if (familyIndex >= 0 && LevelNames[familyIndex].Length == 1)
		{
			return 0;
		}
		if (familyIndex < 0)
		{
			return -1;
		}
		if (font.GetFont().IsBold())
		{
			if (font.GetFont().IsItalic())
			{
				return 3;
			}
			return 1;
		}
		else
		{
			if (font.GetFont().IsItalic())
			{
				return 2;
			}
			return 0;
		}
	}

	private DataSession session;

	private string objectName;

	private ProjectSink sink;

	/// <summary>
	/// Rows are indexed by GetLevelIndex's result. Rows 0 to 2 hold four styled names each and rows
	/// 3 and 4 hold one.
	/// </summary>
	private static readonly string[][] LevelNames = new string[][]
	{
		new string[]
		{
			StringTable5.Lookup(-844769507),
			StringTable5.Lookup(-845036462),
			StringTable5.Lookup(-844715991),
			StringTable5.Lookup(-844715814)
		},
		new string[]
		{
			StringTable5.Lookup(-844999423),
			StringTable5.Lookup(-845036433),
			StringTable5.Lookup(-844715955),
			StringTable5.Lookup(-844715910)
		},
		new string[]
		{
			StringTable5.Lookup(-844714213),
			StringTable5.Lookup(-844714008),
			StringTable5.Lookup(-844714047),
			StringTable5.Lookup(-844714085)
		},
		new string[]
		{
			StringTable5.Lookup(-844727656)
		},
		new string[]
		{
			StringTable5.Lookup(-844715714)
		}
	};
}

internal sealed class BidiEmbeddingSpan : BlockElement
{
	/// <summary>
	/// The base class is initialized first, then four values are read from the scope by numeric
	/// key. Level and direction are stored as ints.
	/// </summary>
	public override void Initialize(ChainedScope scope)
	{
		base.Initialize(scope);
		this.leftEmbedding = scope.Lookup(141);
		this.rightEmbedding = scope.Lookup(265);
		this.level = scope.Lookup(86).ToInt();
		this.direction = scope.Lookup(255).ToInt();
	}

	public IBlendResult GetLeftEmbedding()
	{
		return this.leftEmbedding;
	}

	public IBlendResult GetRightEmbedding()
	{
		return this.rightEmbedding;
	}

	public int GetLevel()
	{
		return this.level;
	}

	public int GetDirection()
	{
		return this.direction;
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-844703021);
	}

	public override int GetKind()
	{
		return 2;
	}

	/// <summary>
	/// Direction 15 selects override marks: U+202E when the level is 122, otherwise U+202D.
	/// Direction 38 selects embedding marks: U+202B or U+202A. Both close with U+202C. Any other
	/// direction adds no marks but still applies the children. With a null builder nothing is
	/// appended, the children are skipped, and the stack comes back unchanged.
	/// </summary>
	protected override Stack<TextRunBuilder> ApplyEmbedding(Stack<TextRunBuilder> runs, TextRunBuilder builder)
	{
		char openMark = '\0';
		char closeMark = '\0';
		if (this.GetDirection() == 15)
		{
			openMark = (this.GetLevel() == 122) ? '\u202E' : '\u202D';
			closeMark = '\u202C';
		}
		else if (this.GetDirection() == 38)
		{
			openMark = (this.GetLevel() == 122) ? '\u202B' : '\u202A';
			closeMark = '\u202C';
		}
		if (builder != null)
		{
			if (openMark != '\0')
			{
				builder.AppendText(openMark, this);
			}
			Context.ChildIterator iterator = this.GetChildren();
			// A null iterator skips the loop. Each child receives the stack returned by the
			// previous child, so the order of children sets the order of the runs.
			while (iterator != null && iterator.MoveNext())
			{
				runs = iterator.Current().ApplyTo(runs);
			}
			if (closeMark != '\0')
			{
				builder.AppendText(closeMark, this);
			}
		}
		return runs;
	}

	private IBlendResult leftEmbedding;

	private IBlendResult rightEmbedding;

	private int level;

	private int direction;
}

internal sealed class LayoutBox2 : GraphNodeBase, IClippable
{
	public LayoutBox2(ArgumentSet parent, int size) : base(0, size)
	{
		this.parent = parent;
	}

	public int GetStartIndex()
	{
		return this.startIndex;
	}

	public void SetStartIndex(int value)
	{
		this.startIndex = value;
	}

	public int GetEndIndex()
	{
		return this.endIndex;
	}

	public void SetEndIndex(int value)
	{
		this.endIndex = value;
	}

	public bool GetIsVisible()
	{
		return this.isVisible;
	}

	public void SetIsVisible(bool value)
	{
		this.isVisible = value;
	}

	internal int GetBaseIndex()
	{
		return this.baseIndex;
	}

	internal void SetBaseIndex(int value)
	{
		this.baseIndex = value;
	}

	public void SetHasBounds(bool value)
	{
		this.hasBounds = value;
	}

	public bool IsClipped()
	{
		return this.hasBounds;
	}

	/// <summary>
	/// The clip rectangle always starts at the origin and takes its size from GetWidth and
	/// GetHeight. The stored bounds field is not used here.
	/// </summary>
	public global::System.Drawing.RectangleF GetClipBounds()
	{
		if (!this.hasBounds)
		{
			return global::System.Drawing.RectangleF.Empty;
		}
		float x = 0f;
		float y = 0f;
		float width = this.GetWidth();
		return new global::System.Drawing.RectangleF(x, y, width, (float)this.GetHeight());
	}

	public void SetBounds(global::System.Drawing.RectangleF value)
	{
		this.bounds = value;
	}

	public global::System.Drawing.RectangleF GetBoundsValue()
	{
		return this.bounds;
	}

	public void SetParent(ArgumentSet value)
	{
		this.parent = value;
	}

	public ArgumentSet GetParent()
	{
		return this.parent;
	}

	/// <summary>
	/// A non-empty preferred size from the parent wins. Without one, a box with no items reports
	/// Size.Empty, and only otherwise is the base computation used.
	/// </summary>
	internal override global::System.Drawing.Size GetPreferredSize(bool includeChildren)
	{
		ArgumentSet owner = this.GetParent();
		if (owner != null)
		{
			global::System.Drawing.Size result = owner.GetPreferredSize(includeChildren);
			if (!result.IsEmpty)
			{
				return result;
			}
		}
		if (this.GetItemCount() <= 0)
		{
			return global::System.Drawing.Size.Empty;
		}
		return base.GetPreferredSize(includeChildren);
	}

	private ArgumentSet parent;

	private bool hasBounds;

	private global::System.Drawing.RectangleF bounds;

	private int baseIndex;

	private int startIndex;

	private int endIndex;

	private bool isVisible;
}

internal sealed class ResourceHolder
{
	/// <summary>
	/// Starts with a new ResourceEntry, so GetResource returns an entry before any SetResource
	/// call.
	/// </summary>
	public ResourceHolder()
	{
		this.SetResource(new ResourceEntry());
	}

	public ResourceEntry GetResource()
	{
		return this.resource;
	}

	public void SetResource(ResourceEntry value)
	{
		this.resource = value;
	}

	internal int GetCount()
	{
		return this.count;
	}

	internal void SetCount(int value)
	{
		this.count = value;
	}

	private ResourceEntry resource;

	private int count;
}

internal sealed class ErrorLogger2
{
	public static void Log(Exception exception)
	{
	}

	public static void Log(string message)
	{
		ErrorLogger2.WriteLine(message);
	}

	private static void WriteLine(string message)
	{
	}
}

internal sealed class FormulaEvaluation : ResourceBase
{
	public FormulaEvaluation(string expression, ActionBase3 action)
	{
		this.expression = expression;
		this.action = action;
		this.isResolved = false;
		this.defaultValue = StringTable5.Lookup(-844740210);
	}

	/// <summary>
	/// The result is reset to the default first, so any path that assigns nothing leaves the
	/// default. Percent expressions scale the parent's style value and round with Math.Round on
	/// decimals, which rounds halves to even: a parent of 50 and 25 percent gives 12.5, which
	/// becomes "12". A percent part that is not an integer makes Convert.ToInt32 throw
	/// FormatException.
	/// </summary>
	public override void Evaluate()
	{
		this.result = this.defaultValue;
		string parentValue = string.Empty;
		if (this.action != null)
		{
			parentValue = DocumentLoader2.GetStyleValue(this.action.Parent, StringTable5.Lookup(-844702945));
		}
		if (this.expression.Equals(StringTable5.Lookup(-844740205)))
		{
			this.result = DocumentLoader2.GetStyleValue(this.action, StringTable5.Lookup(-844702945));
			return;
		}
		if (this.expression.EndsWith(StringTable5.Lookup(-844751658)))
		{
			int percent = Convert.ToInt32(this.expression.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
			// If the parent value is missing or not numeric, the default stays in place.
			if (StreamCopier.HasText(parentValue) && DocumentLoader2.IsNumericValue(parentValue))
			{
				this.result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(parentValue) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
				return;
			}
		}
		else if (DocumentLoader2.IsNumericValue(this.expression))
		{
			this.result = Convert.ToString(Formatter.Compute(StringTable5.Lookup(-844702945), this.expression));
		}
	}

	public override void Visit(ActionBase3 action)
	{
	}
}

internal sealed class ContinueNode : PropertyValue2
{
	public ContinueNode(ExpressionSource target) : base(NodeKind2.ContinueStatement)
	{
		this.SetTarget(target);
	}

	internal ExpressionSource GetTarget()
	{
		return this.target;
	}

	private void SetTarget(ExpressionSource value)
	{
		this.target = value;
	}

	private static ContinueNode Create(ExpressionSource target)
	{
		return new ContinueNode(target);
	}

	internal override Expression4 Accept(ref NodeSequence.NodeEnumerator enumerator)
	{
		return enumerator.TakeOptional(this.GetTarget());
	}

	protected internal override object Accept(IVisitor2 visitor)
	{
		return visitor.VisitContinue(this);
	}

	/// <summary>
	/// Returns the same instance when the target is the same reference. Otherwise it builds a new
	/// node, so existing nodes are never changed, since SetTarget is private.
	/// </summary>
	public ContinueNode WithTarget(ExpressionSource target)
	{
		if (object.ReferenceEquals(target, this.GetTarget()))
		{
			return this;
		}
		return ContinueNode.Create(target);
	}

	private ExpressionSource target;
}

/// <summary>
/// Immutable pair of two ushort values set once in the constructor.
/// </summary>
internal sealed class IndexPair
{
	internal IndexPair(ushort first, ushort second)
	{
		this.first = first;
		this.second = second;
	}

	internal ushort GetFirst()
	{
		return this.first;
	}

	internal ushort GetSecond()
	{
		return this.second;
	}

	private readonly ushort first;

	private readonly ushort second;
}

internal sealed class StreamWrapperFilter : StreamTransform
{
	/// <summary>
	/// Each call wraps the given stream in a new WrappedStream.
	/// </summary>
	internal override global::System.IO.Stream Wrap(global::System.IO.Stream stream)
	{
		return new WrappedStream(stream);
	}

	internal override void WriteEntries(BinaryRecordWriter writer)
	{
		writer.WriteEntry(StringTable5.Lookup(-845089386), StringTable5.Lookup(-845089248));
	}
}

internal sealed class PdfMetadataFormatter : ColorTableWriter
{
	/// <summary>
	/// Returns an empty string when StreamCopier.HasText rejects the value. Otherwise it builds an
	/// opening tag, a separator plus the attributes only when they are non-empty, then the value, a
	/// closing tag and a terminator. An extra piece is inserted before the value when it starts
	/// with the opening prefix, and after it when it ends with the opening tag's closing string.
	/// Null attributes throw because Length is read.
	/// </summary>
	internal static string Format(string tag, string attributes, string value)
	{
		if (!StreamCopier.HasText(value))
		{
			return string.Empty;
		}
		return string.Concat(new string[]
		{
			StringTable5.Lookup(-844756039),
			tag,
			(attributes.Length != 0) ? (StringTable5.Lookup(-844756260) + attributes) : string.Empty,
			StringTable5.Lookup(-844753855),
			value.StartsWith(StringTable5.Lookup(-844756039)) ? StringTable5.Lookup(-844753847) : string.Empty,
			value,
			value.EndsWith(StringTable5.Lookup(-844753855)) ? StringTable5.Lookup(-844753847) : string.Empty,
			StringTable5.Lookup(-844701949),
			tag,
			StringTable5.Lookup(-844708931)
		});
	}

	internal static string Format(string tag, string value)
	{
		return PdfMetadataFormatter.Format(tag, string.Empty, value);
	}

	/// <summary>
	/// DateTime.MinValue is treated as no value and yields an empty string. Other dates are
	/// formatted with a looked-up pattern and suffix.
	/// </summary>
	internal static string Format(string tag, DateTime value)
	{
		if (value == DateTime.MinValue)
		{
			return string.Empty;
		}
		return PdfMetadataFormatter.Format(tag, string.Empty, value.ToString(StringTable5.Lookup(-844883802)) + StringTable5.Lookup(-844883947));
	}

	private static string Escape(string text)
	{
		if (StreamCopier.HasText(text))
		{
			return text.Replace(StringTable5.Lookup(-844755696), StringTable5.Lookup(-844711639)).Replace(StringTable5.Lookup(-844756039), StringTable5.Lookup(-844711619)).Replace(StringTable5.Lookup(-844753855), StringTable5.Lookup(-844711486));
		}
		return text;
	}

	/// <summary>
	/// Maps only PdfA1a and PdfA1b to names and throws ArgumentOutOfRangeException for any other
	/// compliance.
	/// </summary>
	private static string GetConformanceName(PdfComplianceCore compliance)
	{
		if (compliance == PdfComplianceCore.PdfA1a)
		{
			return StringTable5.Lookup(-844735328);
		}
		if (compliance != PdfComplianceCore.PdfA1b)
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844393766));
		}
		return StringTable5.Lookup(-844735383);
	}

	internal override void WriteEntries(BinaryRecordWriter writer)
	{
		writer.WriteEntry(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845085228));
		writer.WriteEntry(StringTable5.Lookup(-845088995), StringTable5.Lookup(-845083141));
	}
}

/// <summary>
/// Immutable name and value strings, fixed at construction.
/// </summary>
internal sealed class NameValuePair
{
	internal NameValuePair(string name, string value)
	{
		this.Name = name;
		this.Value = value;
	}

	internal readonly string Name;

	internal readonly string Value;
}
