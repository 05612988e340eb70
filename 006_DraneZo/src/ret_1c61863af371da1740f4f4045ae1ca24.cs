/*
 * Holds several small, unrelated pieces of a document and script engine. SegmentedText keeps a
 * string with absolute cut offsets and rebuilds prefixes, suffixes and a joined form from them.
 * SyntaxHandler maps each statement node kind to a handler, runs one-time initialization on the
 * first Generate, and then emits the result. ColorTransform3 blends two colors with four weights,
 * and PathFill draws stored PNG bytes under an optional transform. The other types resolve a keyed
 * value, wrap SVG path and animated values, convert dash caps, and build an RGBA style from a
 * tile's fields.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

#nullable disable

internal sealed class SegmentedText
{
  /// <summary>
  /// Absolute positions in text, not lengths. GetSuffix passes them straight to Substring, so each
  /// must lie between 0 and text.Length.
  /// </summary>
  private int[] offsets;
  private string text;
  private int count;

  private SegmentedText(string text, int[] offsets)
  {
    this.text = text;
    this.offsets = offsets;
    this.count = offsets.Length;
  }

  public int GetSegmentCount()
  {
    return this.count;
  }

  public string GetSegment(int index)
  {
    return StringSlicer.Slice(this.text, 0, this.offsets[index]);
  }

  public string GetSuffix(int index)
  {
    return this.text.Substring(this.offsets[index]);
  }

  /// <summary>
  /// Returns the internal array itself, so changes a caller makes also change this instance.
  /// </summary>
  public int[] GetOffsets()
  {
    return this.offsets;
  }

  /// <summary>
  /// Each piece runs from the previous offset, starting at 0, to the current one and is followed by
  /// the decoded separator. For offsets [2, 4], the pieces are 0..2 and 2..4, and then everything
  /// from 4 on is added by AppendTail. With no offsets, only that tail is added.
  /// </summary>
  public override string ToString()
  {
    StringBuilder builder = new StringBuilder();
    int start = 0;
    for (int index = 0; index < this.count; index++)
    {
      builder.Append(StringSlicer.Slice(this.text, start, this.offsets[index]) + StringDecoder2.GetString(1580698598));
      start = this.offsets[index];
    }
    ArrayHelper.AppendTail(builder, this.text, start);
    return builder.ToString();
  }
}

internal sealed class ReferenceResolver3 : ModelBase
{
  /// <summary>
  /// Lookup text that the formatted name is searched for in __nb8defe3c7382b964bf469f5e.
  /// </summary>
  private string knownValues = StringDecoder2.GetString(1580680704);

  public ReferenceResolver3(string name, ReportElement element)
  {
    this.eqwd = name;
    this.target = element;
    this.isActive = false;
    this.key = StringDecoder2.GetString(1580680687);
  }

  public override void __nf63639a1497252807e5ada94(ReportElement element)
  {
  }

  /// <summary>
  /// The resolved value starts as key. A name equal to the first decoded string instead reads a
  /// property text from the target's context and returns. Any other name is used as-is only if its
  /// formatted form occurs in knownValues; otherwise the key stays.
  /// </summary>
  public override void __nb8defe3c7382b964bf469f5e()
  {
    this.eqwe = this.key;
    if (this.eqwd.Equals(StringDecoder2.GetString(1580722336)))
    {
      this.eqwe = MarkupLoader.GetPropertyText(this.target.context, StringDecoder2.GetString(1580694892));
      return;
    }
    if (UtilityHelpers.Contains(this.knownValues, string.Format(StringDecoder2.GetString(1580691177), (object) this.eqwd), true))
      this.eqwe = this.eqwd;
  }
}

[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegLinetoVerticalRel")]
[Scope(ElementKind.Svg)]
internal sealed class VerticalLineToRel : PathSeg
{
  private float y;

  internal VerticalLineToRel(float y)
    : base(15, StringDecoder2.GetString(1580717684))
  {
    this.y = y;
  }

  [Tag("y")]
  public float Y
  {
    get
    {
      return this.y;
    }
    // Shared instances reject changes by throwing before any write. SetProperty then stores the
    // value under the decoded property name.
    set
    {
      if (this.IsShared())
        ThrowHelper.ThrowError7();
      ObservableModel.ObservableExtensions.SetProperty<float>(this, ref this.y, value, StringDecoder2.GetString(1580565922));
    }
  }

  /// <summary>
  /// Copies only y into a new segment.
  /// </summary>
  internal override object CreateInstance()
  {
    return new VerticalLineToRel(this.y);
  }

  /// <summary>
  /// Returns this same instance, not a new object.
  /// </summary>
  [DebuggerStepThrough]
  internal override VerticalLineToRel AsLineToAbs()
  {
    return this;
  }
}

[ComVisible(true)]
[Scriptable]
[Tag("SVGAnimatedNumberList")]
[Scope(ElementKind.Svg)]
internal sealed partial class AnimatedNumberList3 : AnimatedValue<SvgNumberList>
{
  /// <summary>
  /// Builds a new wrapper from the given value and transform and leaves this one unchanged.
  /// </summary>
  internal override object CloneWith(SvgNumberList value, Func<SvgNumberList, SvgNumberList> transform)
  {
    return new AnimatedNumberList3(value, transform);
  }

  public override string ToString()
  {
    return SerializerRegistry.Serialize<AnimatedNumberList3>(this);
  }
}

internal abstract class SyntaxHandler
{
  internal readonly FillableResource node;
  /// <summary>
  /// Makes Initialize run at most once per handler, on the first Generate call.
  /// </summary>
  private bool initialized;

  protected abstract GraphicsState6 Emit(EvaluationContext2 context);

  protected SyntaxHandler(FillableResource node)
  {
    this.node = node;
  }

  /// <summary>
  /// Nodes other than blocks are passed to efcu and then efct before initialization and Emit. Block
  /// statements skip both calls.
  /// </summary>
  [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
  public GraphicsState6 Generate(EvaluationContext2 context)
  {
    if (this.node.__n686925330d459d290ed31a95() != NodeKind5.BlockStatement)
    {
      context.efcu(this.node);
      context.efct(this.node);
    }
    if (!this.initialized)
    {
      this.Initialize(context);
      this.initialized = true;
    }
    return this.Emit(context);
  }

  public SourceRange GetLocation()
  {
    return this.node.gpjz;
  }

  protected virtual void Initialize(EvaluationContext2 context)
  {
  }

  /// <summary>
  /// A handler already returned by gpkc is reused. Create itself does not store the new handler, so
  /// without a cached one each call builds a fresh one. Any kind not listed here, including one
  /// with no case, leaves handler null and ends in ThrowOutOfRange with the kind in the message.
  /// </summary>
  protected internal static SyntaxHandler Create(FillableResource node)
  {
    SyntaxHandler cached = node.gpkc() as SyntaxHandler;
    if (cached != null)
      return cached;
    NodeKind5 kind = node.__n686925330d459d290ed31a95();
    SyntaxHandler handler;
    switch (kind)
    {
      case NodeKind5.BlockStatement:
        handler = new RenderOperation((BlockNode2) node);
        break;
      case NodeKind5.ReturnStatement:
        handler = new StyleResolver2((ReturnStatementNode) node);
        break;
      case NodeKind5.BreakStatement:
        handler = new ElementFactory3((BreakNode) node);
        break;
      case NodeKind5.ContinueStatement:
        handler = new ResultBuilder2((ContinueNode) node);
        break;
      case NodeKind5.DoWhileStatement:
        handler = new RetryingAuthenticator((OperandPair) node);
        break;
      case NodeKind5.EmptyStatement:
        handler = new FillContextFactory((VisitorAdapter) node);
        break;
      case NodeKind5.ExpressionStatement:
        handler = new ScopedResolverFactory((ExpressionStatementNode) node);
        break;
      case NodeKind5.ForStatement:
        handler = new LocalDeclarationEmitter((ForStatementNode) node);
        break;
      case NodeKind5.ForInStatement:
        handler = new ExpressionBinder((ForInNode) node);
        break;
      // For-of shares ExpressionBinder with for-in through a separate constructor overload.
      case NodeKind5.ForOfStatement:
        handler = new ExpressionBinder((ForOfNode) node);
        break;
      case NodeKind5.IfStatement:
        handler = new ThemeStyleProvider((IfStatementNode) node);
        break;
      case NodeKind5.LabeledStatement:
        handler = new ahm((Invocation) node);
        break;
      case NodeKind5.FunctionDeclaration:
        handler = new EmptyResultHandler((FunctionDeclarationNode) node);
        break;
      case NodeKind5.DebuggerStatement:
        handler = new DebugStateHandler((PassThroughVisitor) node);
        break;
      case NodeKind5.ClassDeclaration:
        handler = new ControlRenderer((ClassDeclarationNode) node);
        break;
      case NodeKind5.ExportNamedDeclaration:
        handler = new ViewHandler((ExportDeclarationNode) node);
        break;
      case NodeKind5.ExportAllDeclaration:
        handler = new DefaultRecordHandler((ChainedSelector) node);
        break;
      case NodeKind5.ExportDefaultDeclaration:
        handler = new LookupResolver((InnerWrapper) node);
        break;
      case NodeKind5.ImportDeclaration:
        handler = new ResultBuilder((Initializer) node);
        break;
      case NodeKind5.VariableDeclaration:
        handler = new ControlLayoutBinder((VariableDeclarationNode) node);
        break;
      case NodeKind5.SwitchStatement:
        handler = new SessionRequestHandler((SwitchNode) node);
        break;
      case NodeKind5.ThrowStatement:
        handler = new PacketBuilder((ExpressionStatement) node);
        break;
      case NodeKind5.TryStatement:
        handler = new BindingResolver((TryStatementNode) node);
        break;
      case NodeKind5.WhileStatement:
        handler = new ContentStreamReader2((WhileStatementNode) node);
        break;
      case NodeKind5.WithStatement:
        handler = new RequestHandler((WithStatementNode) node);
        break;
      default:
        handler = null;
        break;
    }
    if (handler == null)
      ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1580725613), string.Format(StringDecoder2.GetString(1579500376), (object) node.__n686925330d459d290ed31a95()));
    return handler;
  }

  /// <summary>
  /// Gives a literal only for a return statement whose expression is a Directive; every other
  /// expression yields null.
  /// </summary>
  internal static ScriptValue2 FindFunction(ExpressionNode2 expression)
  {
    ReturnStatementNode statement = expression as ReturnStatementNode;
    if (statement != null && statement.GetExpression() is Directive)
      return LiteralExpression.ParseLiteral((Directive) statement.GetExpression());
    return null;
  }
}

internal static class DashCapExtensions
{
  /// <summary>
  /// Plain casts, so both enums must share the same underlying values for a round trip to keep the
  /// cap.
  /// </summary>
  internal static DashCap ToDashCap(this DashCapStyle style)
  {
    return (DashCap) style;
  }

  internal static DashCapStyle FromDashCap(this DashCap cap)
  {
    return (DashCapStyle) cap;
  }
}

internal sealed class PathFill
{
  private byte[] data;
  private RectangleF bounds;
  private Matrix transform;

  public PathFill(byte[] data, RectangleF bounds, Matrix transform)
  {
    this.data = data;
    this.bounds = bounds;
    this.transform = transform;
  }

  public void Draw(IResourceSession session, CancellationToken cancellationToken)
  {
    // Cancellation is checked once, before anything is drawn.
    cancellationToken.ThrowIfCancellationRequested();
    // The calls before and after the draw are guarded by the same identity test, so they stay
    // paired. An identity transform skips both.
    if (!this.transform.IsIdentity)
    {
      session.Source().__n0356be43bbf2bc8300d5c30d();
      session.Source().__n59f1c9f80e1cae0ba94ca5ec().__nabce061c864cc142180ba4b9(new TransformMatrix(this.transform));
    }
    // The bytes are drawn as PNG, with bounds converted to device units.
    session.Source().__na3a1381ebd982bc26d0ef127(this.data, ImageFormat3.Png, UnitConverter.ToDeviceUnits(this.bounds));
    if (!this.transform.IsIdentity)
      session.Source().__n9bc77da6df3d30c035a50c2a();
  }
}

internal sealed class ColorTransform3 : TransformBase
{
  private float k1;
  private float k2;
  private float k3;
  private float k4;

  public ColorTransform3(float k1, float k2, float k3, float k4)
  {
    this.k1 = k1;
    this.k2 = k2;
    this.k3 = k3;
    this.k4 = k4;
  }

  private static float Clamp01(float value)
  {
    if (value < 0f)
      return 0f;
    if (value > 1f)
      return 1f;
    return value;
  }

  /// <summary>
  /// Each channel is k1*x1*x2 + k2*x1 + k3*x2 + k4, clamped to [0, 1]. Alpha is then raised to the
  /// largest color channel, so no channel ends above alpha. Example: k = (0, 1, 0, 0), r1 = 0.8, a1
  /// = 0.5 gives r = 0.8 and raises a from 0.5 to 0.8.
  /// </summary>
  public override void Transform(float r1, float g1, float b1, float a1, float r2, float g2, float b2, float a2, out float r, out float g, out float b, out float a)
  {
    a = Clamp01(this.k1 * a1 * a2 + this.k2 * a1 + this.k3 * a2 + this.k4);
    r = Clamp01(this.k1 * r1 * r2 + this.k2 * r1 + this.k3 * r2 + this.k4);
    if (r > a)
      a = r;
    g = Clamp01(this.k1 * g1 * g2 + this.k2 * g1 + this.k3 * g2 + this.k4);
    if (g > a)
      a = g;
    b = Clamp01(this.k1 * b1 * b2 + this.k2 * b1 + this.k3 * b2 + this.k4);
    if (b > a)
      a = b;
  }

  public override Vector4 Transform(Vector4 first, Vector4 second)
  {
    Vector4 result = Vector4.Clamp(first * second * this.k1 + first * this.k2 + second * this.k3 + new Vector4(this.k4), Vector4.Zero, Vector4.One);
    // With alpha already 1, no clamped channel can exceed it, so the max step is skipped.
    if (result.W == 1f)
      return result;
    float max = Math.Max(Math.Max(result.X, result.Y), result.Z);
    if (!(max > result.W))
      return result;
    return new Vector4(result.X, result.Y, result.Z, max);
  }
}

/// <summary>
/// The rest of the tile's settings go on an IndexedSegment, which is attached as the shade. Radius
/// becomes the stroke width, and Style becomes the origin.
/// </summary>
internal sealed class ContentBuilder : ImageTile
{
  public override ColorValue8 CreateStyle()
  {
    ColorValue8 style = new ColorValue8();
    style.SetKind(PixelFormat3.Rgba);
    IndexedSegment shape = new IndexedSegment(this.dwot, this.Height, this.Depth, this.dwow);
    shape.SetPositionX(this.Position.X);
    shape.SetPositionY(this.Position.Y);
    shape.SetStrokeWidth(this.Radius);
    shape.SetOrigin(this.Style);
    shape.SetIsVisible(this.IsVisible);
    style.SetShade(shape);
    return style;
  }
}
