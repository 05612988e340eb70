/*
 * Holds several internal types: a serializable path operator, a section-size operator, CSS
 * property descriptors, a note attribute, a task factory, a stream holder, a four-point shape
 * element and a layout element. The path operator works in two phases. On first evaluation it
 * reads a color and two sizes from the evaluation stack and builds a transform at the current
 * point. It then replaces itself on the object stack with a configured copy, which later
 * evaluations step through glyph code by glyph code. The task factory sends every start and wait
 * overload to one core method, falling back to a default cancellation token.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Collections;
using System.IO;

/// <summary>
/// Draws by walking glyphCodes, shifting the canvas by origin plus width and height between codes.
/// </summary>
[Serializable]
internal sealed class PathStepCommand : TextSegment4
{
	/// <summary>
	/// Horizontal amount added to origin X before every glyph step except the first.
	/// </summary>
	private double width;
	
	/// <summary>
	/// Vertical amount added to origin Y before every glyph step except the first.
	/// </summary>
	private double height;

	public PathStepCommand( String color, double pWidth, double pHeight, float lineWidth, float alpha, int pSimulateDashed, TextRunBuilder2 matrx ) : base( color, lineWidth, alpha, pSimulateDashed, matrx )
	{
		// Setting codeIndex to -1 means the first stepping call skips the translate and advances
		// to index 0.
		width = pWidth;
		height = pHeight;
		codeIndex = -1;
	}
	public PathStepCommand( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )

	{
		// Reads the same four keys that GetObjectData writes, so both methods must keep their key
		// lookups in step.
		glyphCodes = ( string ) info.GetValue ( StringTable5.Lookup( -844711529 ), typeof( string ) );
		codeIndex = ( int ) info.GetValue ( StringTable5.Lookup( -844751518 ), typeof( int ) );
		width = ( double ) info.GetValue ( StringTable5.Lookup( -845034878 ), typeof( double ) );
		height = ( double ) info.GetValue ( StringTable5.Lookup( -844688679 ), typeof( double ) );
	}
	
	/// <summary>
	/// Writes only glyphCodes, codeIndex, width and height; other inherited state is not stored
	/// here.
	/// </summary>
	public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
	{
		info.AddValue ( StringTable5.Lookup( -844711529 ), glyphCodes );
		info.AddValue ( StringTable5.Lookup( -844751518 ), codeIndex, typeof( int ) );
		info.AddValue ( StringTable5.Lookup( -845034878 ), width, typeof( double ) );
		info.AddValue ( StringTable5.Lookup( -844688679 ), height, typeof( double ) );
	}
	
	public override String GetKind()
	{
		return StringTable5.Lookup( -845034871 );
	}
	
	/// <summary>
	/// With glyphCodes null this is a freshly parsed operator: it checks operands, pushes a
	/// configured copy and returns false. Otherwise it is that copy stepping through codes,
	/// returning false while codes remain and true once past the last one. Error paths also return
	/// true.
	/// </summary>
	public override bool ThrowUnsupported( EvalStack painter )
	{
		CanvasState2 lState = painter.GetCanvasState();
		if ( glyphCodes == null )
		{
			// Three operands of these types must be present, otherwise an unsupported error is
			// reported.
			if( !painter.MatchesTypes( typeof( ActionTypeBase ), typeof( ActionTypeBase ), typeof( TextSegment6 ) ) )

			{
				DocumentItem.ReportError ( painter, new UnsupportedError( ) );
				return true;
			}
			// A current point is required because it becomes the translation of the new transform.
			PointF? lM = lState.GetCurrentPoint();
			
			if( !lM.HasValue )
			{
				DocumentItem.ReportError( painter, new PlaceholderOperator( ) );
				return true;
			}
			PointF lLocation = lM.Value;
			
			float pX=lLocation.X; 
			float pY=lLocation.Y;
			
			// The color is taken first, then the height, then the width; this order matches the
			// operand layout.
			String lColor = painter.PeekAsArrayRef( ).GetString ( );
			double pHeight = painter.PeekAsStringValue( ).ToDouble ( );
			double pWidth = painter.PeekAsStringValue( ).ToDouble ( );
			
			// The first four settings entries form the linear part and the current point forms the
			// translation. For example, entries [2,0,0,3] at (10,20) give a line width of 2 and an
			// alpha of 3.
			float[] lCTM9 = lState.GetSettings( ).GetEntry( StringTable5.Lookup( -844877527 ) ).ToFloatArray ( );
			Matrix lMatrix = new Matrix( (float)lCTM9[0], ( float ) lCTM9[1],( float )lCTM9[2],( float )lCTM9[3],( float )pX,( float )pY);
			float lLineWidth=lMatrix.Elements[0];
			float lAplha=lMatrix.Elements[3];
			
			int lDashed = lState.GetSettings( ).GetDefaultInt ( );
			TextRunBuilder2 lMatrxx =null;
			// Only a dashed flag of zero creates a run builder; any other value leaves it null.
			if( lDashed == 0 )
			{
				lMatrxx = new TextRunBuilder2( pX, pY, lMatrix ) ;
			}

			// One object is popped and replaced by the configured command, so later evaluations
			// run the stepping branch on that copy.
			painter.GetObjectStack( ).Pop( );
			( ( ObjectList ) painter.GetObjectStack( ) ).Push( new PathStepCommand( lColor, pWidth, pHeight, lLineWidth, lAplha, lDashed, lMatrxx ) );
			painter.PushDefaultTimestamp( );

			// The transform is applied after the push, so the following glyph steps draw in the
			// transformed space.
			lState.Transform( lMatrix );
			return false;
		}

		// Skipped on the first step because codeIndex is still -1.
		if( codeIndex >= 0 )
		{
			painter.GetCanvasState().Translate( origin.X + width, origin.Y + height );
		}
		codeIndex++;
			
		if( codeIndex >= glyphCodes.Length )
		{
			// In mode 0 with pending runs, the runs are finished, rendered and dropped.
			if( mode == 0 && runBuilder.GetRuns() != null )

			{
				runBuilder.Finish();
				RenderLines( painter, mode );
				runBuilder = null;
			}
			else
			{
				// The point is captured before PopNode, which changes the current canvas state.
				// The path is then offset by the restored point minus the scaled saved point:
				// saved (4,5), scale 2 and restored (10,10) give an offset of (2,0).
				var ss = lState.GetCurrentPoint().Value;
				
				painter.PopNode ();
				var nn = painter.GetCanvasState ().GetCurrentPoint().Value;
				painter.GetCanvasState().GetCurrentPath().Offset ( (float)(nn.X - ss.X * scaleX), (float)( nn.Y - ss.Y* scaleY));
			}
			return true;
		}
		// The code at the new index is dispatched, and false keeps the stepping going.
		int styl = glyphCodes [codeIndex];
		DispatchCode ( painter, styl );
		return false;
	}
}

[Serializable]
internal sealed class ResultEmitter : RuleSetProvider
{
	/// <summary>
	/// An instance field that starts false in every new object, so InitTypes runs once per
	/// instance.
	/// </summary>
	private bool initialized;
    
	public ResultEmitter() : 
			base()
    {
		if ( ! initialized )

		{
			InitTypes ( );
			initialized = true;
		}
	}
	
	public override String GetKindName()
	{
		return StringTable5.Lookup(-844947612);
	}
	private void InitTypes()
	{
		// Declares the single expected operand type.
		argumentTypes = new Type[]{ typeof( ConfigSection ) };
	}

	/// <summary>
	/// Takes the section on top of the stack, pushes its entry count and reports completion with
	/// true.
	/// </summary>
	public override bool ThrowNotSupported( EvalStack painter )
	{
		ConfigSection lSection =painter.PeekAsBinding ( );
		painter.Push ( lSection.EntryCount () );
		return true;
	}
}

internal sealed class CssValueListNode : ColorValueBase
{
	public override String GetLabel()
	{
		return StringTable5.Lookup(-844956859);
	}
	public override ValueKind3 GetKind()
	{
		return ValueKind3.panoseClassification;
	}
	public override bool IsOptional()
	{
		return false;
	}
	
	/// <summary>
	/// The default is a one-element list holding the initial value.
	/// </summary>
	public override CssValue GetDefaultValue ()
	{
		return new ValueList ( new CssValue[]{Registry6.Defaults.Initial});
	}

	/// <summary>
	/// Each token in the chain is parsed on its own by the base class and appended. A null start
	/// yields an empty list, and three or more values, as in "a b c", throw with the list's CSS
	/// text.
	/// </summary>
	public override CssValue ParseList( Token4 spring, ParseContext haven )
	{
		Token4 lVal = spring;
		ValueList lResult= new ValueList();
		for( ; lVal != null ; lVal=lVal.GetNext() )
		{
			lResult.Append(base.ParseList(lVal,haven));
		}
		if( lResult.Length> 2 )
		{
			throw ParseErrors.InvalidValue( lResult.CSSText );
		}
		return lResult;
	}

	public override CssValue ResolveList( Element6 pElement, ParseContext haven, DataType2 pConnector, CssStyleDeclaration more, CssValue pInheritedValue, int pIndex )
	{
		// pInheritedValue must be a ValueList, or the cast throws.
		ValueList lValue = ( ValueList ) pInheritedValue;
		// A single inherited value is duplicated, so one value x becomes x x and the base always
		// sees two entries. The append changes the passed-in list itself.
		if( lValue.Length == 1 )
		{
			lValue.Append( lValue[ 0 ] );
		}
		return base.ResolveList( pElement, haven, pConnector, more, lValue, pIndex );
	}
}

internal sealed class SingleTokenKindMap : CodecBase
{
	/// <summary>
	/// Built once in the static constructor and shared by all instances; it maps one keyword to the
	/// alternate value.
	/// </summary>
	private static readonly Registry2<CssValue> valueMap;
	
	static SingleTokenKindMap()
	{
		valueMap = new Registry2<CssValue>();
		valueMap.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Alternate);
	}

	public override String GetLabel()
	{
		return StringTable5.Lookup(-844952512);
	}

	public override ValueKind3 GetKind()
	{
		return ValueKind3.fontStyleItalic;
	}

	public override bool IsOptional()
	{
		return false;
	}

	public override CssValue GetDefaultValue()
	{
		return Registry6.Defaults.Initial ;
	}

	public override Registry2<CssValue> GetValueMap()
	{
		return valueMap;
	}
}

internal sealed class TokenKindMap : ColorKeywordBase
{

	/// <summary>
	/// Filled once in the static constructor with ten keywords mapped to Keyword0 through Keyword9.
	/// </summary>
	private static Registry2<CssValue> valueMap;

	static TokenKindMap()
	{
		valueMap = new Registry2<CssValue>();
		valueMap.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.Keyword0);
		valueMap.Add(StringTable5.Lookup(-844716053), Registry6.Defaults.Keyword1);
		valueMap.Add(StringTable5.Lookup(-844740331), Registry6.Defaults.Keyword2);
		valueMap.Add(StringTable5.Lookup(-844740328), Registry6.Defaults.Keyword3);
		valueMap.Add(StringTable5.Lookup(-844740309), Registry6.Defaults.Keyword4);
		valueMap.Add(StringTable5.Lookup(-844740289), Registry6.Defaults.Keyword5);
		valueMap.Add(StringTable5.Lookup(-844740158), Registry6.Defaults.Keyword6);
		valueMap.Add(StringTable5.Lookup(-844740116), Registry6.Defaults.Keyword7);
		valueMap.Add(StringTable5.Lookup(-844740139), Registry6.Defaults.Keyword8);
		valueMap.Add(StringTable5.Lookup(-844740135), Registry6.Defaults.Keyword9);
	}
	
	public override String GetLabel()
	{
		return StringTable5.Lookup(-844954268);
	}
	
	public override ValueKind3 GetKind()
	{
		return ValueKind3.fontStyleBold;
	}
	
	public override bool IsOptional()
	{
		return false;
	}

	public override CssValue GetDefaultValue()
	{
		// The default equals the first mapped value.
		return Registry6.Defaults.Keyword0;
	}
	
	public override Registry2<CssValue> GetValueMap()
	{
		return valueMap;
	}

}

/// <summary>
/// Allowed once per type and not inherited by subclasses; it only stores a note string that Note
/// reads and replaces.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
[PortingComment("Autoporter functionality. Not needed in java.")]
internal sealed class PortingNoteAttribute : Attribute
{
	private string note;
	
	public PortingNoteAttribute(string value)
	{
		note = value;
	}

	public string Note
	{
		get
		{
			return note;
		}
		set
		{
			note = value;
		}
	}

}

/// <summary>
/// Action overloads are wrapped with Expression2.FromAction, and overloads without a token use
/// defaultToken. All start paths end in the four-argument StartTask.
/// </summary>
internal sealed class TaskStarter
{
	private readonly WorkFactory workFactory;
	private readonly System.Threading.CancellationToken defaultToken;
	private readonly TaskQueue queue;
	private readonly IScheduler scheduler;
	
	public TaskStarter( WorkFactory factory, System.Threading.CancellationToken token, TaskQueue taskQueue, IScheduler manager )
	{
		workFactory = factory;
		defaultToken = token;
		queue = taskQueue;
		scheduler = manager;
	}
	
	public WorkTask StartTask( System.Action function, TaskOptions options, object state )
	{
		return StartTask(( Expression2 ) Expression2.FromAction(function), options, state);
	}
	
	public WorkTask StartTask( System.Action function, TaskOptions options, object state, System.Threading.CancellationToken cancellationToken )
	{
		return StartTask(( Expression2 ) Expression2.FromAction(function), options, state, cancellationToken);
	}
	
	public WorkTask StartTask( Expression2 action, TaskOptions options, object state )
	{
		return StartTask(action, options, state, defaultToken);
	}
	
	/// <summary>
	/// Builds the WorkTask with the shared scheduler and returns it.
	/// </summary>
	public WorkTask StartTask( Expression2 action, TaskOptions options, object state, System.Threading.CancellationToken cancellationToken )
	{
		return new WorkTask( action, options, state, cancellationToken, scheduler );
	}
	
	public WorkTask StartTaskWithState( System.Action action, object state )
	{
		return StartTaskWithState(( Expression2 ) Expression2.FromAction(action), state);
	}
	
	public WorkTask StartTaskWithState( Expression2 action, object state )
	{
		return StartTaskWithState(action, state, defaultToken);
	}
	
	public WorkTask StartTaskWithState( System.Action action, object state, System.Threading.CancellationToken cancellationToken )
	{
		return StartTaskWithState(( Expression2 ) Expression2.FromAction(action), state, cancellationToken);
	}
	
	public WorkTask StartTaskWithState( Expression2 action, object state, System.Threading.CancellationToken cancellationToken )
	{
		// State-only starts always use TaskOptions.None.
		return StartTask(action, TaskOptions.None, state, cancellationToken);
	}
	
	public TaskBuilder CreateTaskBuilder()
	{
		return CreateTaskBuilder(defaultToken);
	}
	
	public TaskBuilder CreateTaskBuilder( System.Threading.CancellationToken cancellationToken )
	{
		TaskStarter taskFactory = this;
		// The builder shares this factory, the work factory, the queue and the scheduler, but uses
		// the token passed in.
		return new TaskBuilder( taskFactory, workFactory, cancellationToken, queue, scheduler );
	}
	
	public WorkTask WhenAll( System.Collections.Generic.IEnumerable<WorkTask> tasks )
	{
		return WhenAll(tasks.ToArray());
	}
	
	public WorkTask WhenAll( WorkTask[] tasks )
	{
		TaskStarter factory = this;
		// The combined task always uses defaultToken, whatever token the caller of WaitAll passed.
		return WorkTask.Combinator.WhenAll(tasks, factory.defaultToken, scheduler);
	}
	
	public void WaitAll( WorkTask[] tasks )
	{
		// The overloads without a timeout pass -1.
		WaitAll(tasks, -1, defaultToken);
	}

	public bool WaitAll( WorkTask[] tasks, TimeSpan timeout )
	{
		return WaitAll(tasks, ToMilliseconds(timeout), defaultToken);
	}

	public bool WaitAll( WorkTask[] tasks, int millisecondsTimeout )
	{
		return WaitAll(tasks, millisecondsTimeout, defaultToken);
	}

	public void WaitAll( WorkTask[] tasks, System.Threading.CancellationToken cancellationToken )
	{
		WaitAll(tasks, -1, cancellationToken);
	}

	public bool WaitAll( WorkTask[] tasks, TimeSpan timeout, System.Threading.CancellationToken cancellationToken )
	{
		return WaitAll(tasks, ToMilliseconds(timeout), cancellationToken);
	}
	
	/// <summary>
	/// Checks run in this order: null tasks, a timeout below -1, then cancellation. An empty array
	/// returns true without waiting, and anything else waits on the combined task.
	/// </summary>
	public bool WaitAll( WorkTask[] tasks, int millisecondsTimeout, System.Threading.CancellationToken cancellationToken )
	{
		if( tasks == null )
		{
			throw new System.ArgumentNullException( StringTable5.Lookup(-845075535));
		}

		if( millisecondsTimeout < - 1 )
		{
			throw new System.ArgumentOutOfRangeException( StringTable5.Lookup(-845073338));
		}
		cancellationToken.ThrowIfCancellationRequested();

		if( tasks.Length == 0 )
		{
			return true;
		}

		return WhenAll(tasks).Wait( millisecondsTimeout, cancellationToken );
	}

	/// <summary>
	/// Truncates toward zero and clamps to the int range: 2.7 becomes 2, -1.5 becomes -1, and -5
	/// stays -5, which WaitAll then rejects. Totals above int.MaxValue become int.MaxValue, and
	/// very negative ones become int.MinValue.
	/// </summary>
	private static int ToMilliseconds( TimeSpan timeout )
	{
		double lTotal = timeout.TotalMilliseconds;
		if( lTotal < -1 )
		{
			return ( int ) Math.Max( ( long ) lTotal, int.MinValue );
		}
		return lTotal > int.MaxValue ? int.MaxValue : ( int ) lTotal;
	}

}

internal sealed class FileStreamHolder : StreamWriter3
{
	public FileStreamHolder(FileStream inputStream)
		: base(BaseArgs.None)
	{

		// The stream is attached only after the base is built with no arguments.
		FileStreamHolder.AttachStream(this, inputStream);
	}

	protected static void AttachStream(FileStreamHolder pHandler, FileStream inputStream)

	{
		StreamWriter3.AssignStream(pHandler, inputStream);
	}

}

/// <summary>
/// Stores four points in the slots of a CubicCurve, together with a style that defaults to
/// ColorValue6.Default.
/// </summary>
internal sealed class QuadShape : Element4, IOperatorVisitor, IHasOutput
{
	private CubicCurve quad;
	private ColorValue6 style = ColorValue6.Default;

	/// <summary>
	/// Leaves quad null, so SetShape must supply a curve before Transform or GetOutput.
	/// </summary>
	public QuadShape()
	{
	}

	public QuadShape(ColorValue6 quadBoundingBox)
	{
		style = quadBoundingBox;
	}

	public QuadShape( CubicCurve fontQuad )
	{
		quad = fontQuad;
	}
	public QuadShape( CubicCurve fontQuad, ColorValue6 quadBoundingBox ) : this(fontQuad)
	{
		style = quadBoundingBox;
	}

    /// <summary>
    /// Corners map to slots as bl to start, br to control1, tl to control2 and tr to end; Transform
    /// and GetOutput keep that slot order.
    /// </summary>
    public QuadShape( PointF bl, PointF br, PointF tl, PointF tr ) 
    {
		quad = new CubicCurve();
		quad.SetStart(bl);
		quad.SetControl1(br);
		quad.SetControl2(tl);
		quad.SetEnd(tr);
	}

    public QuadShape( PointF bl, PointF br, PointF tl, PointF tr, ColorValue6 quadBoundingBox ) : this(bl, br, tl, tr)
	{
		style = quadBoundingBox;
	}
    public QuadShape( PointF bl, PointF br, PointF tl ):base(){
		this.quad = new CubicCurve ( bl, br, tl );
	}
	public QuadShape( PointF bl, PointF br, PointF tl, ColorValue6 quadBoundingBox ) : this(bl, br, tl)
	{
		style = quadBoundingBox;
	}

	public CubicCurve GetShape()
	{
		return quad;
	}

	public void SetShape( CubicCurve fontQuad )
	{
		quad = fontQuad;
	}
	
	override public void Accept( ElementVisitor visitor )
	{
		// Both visitor kinds are routed to VisitGroup.
		visitor.VisitGroup ( this );

	}
	override public void Accept( PageRenderer5 visitor )

	{
		visitor.VisitGroup( this );
	}
	
	/// <summary>
	/// The requested type is ignored and the same instance is returned.
	/// </summary>
	override public Element4 CastTo(Type type)
	{
		return this;
	}

	/// <summary>
	/// The four points are copied into an array, transformed in one call and written back in the
	/// same order, changing the shared curve in place.
	/// </summary>
	public void Transform( TransformMatrix2 matrix )
	{
		PointF[] lPoints = new PointF[ 4 ];
		lPoints[ 0 ] = quad.GetStart() ;
		lPoints[ 1 ] = quad.GetControl1() ;
		lPoints[ 2 ] = quad.GetControl2() ;
		lPoints[ 3 ] = quad.GetEnd() ;
		matrix.TransformPoints( lPoints );
		quad.SetStart( lPoints[ 0 ] );
		quad.SetControl1( lPoints[ 1 ] );
		quad.SetControl2( lPoints[ 2 ] );
		quad.SetEnd( lPoints[ 3 ] );
	}

	/// <summary>
	/// Builds a new curve from copied point values, so later transforms of the copy leave this
	/// shape unchanged; the style is passed to the copy as is.
	/// </summary>
	public Element4 GetOutput()
	{
		QuadShape t1;
		CubicCurve fontQuad;
		fontQuad = new CubicCurve();
		PointF blr = new PointF( quad.GetStart().X, quad.GetStart().Y );
		fontQuad.SetStart( blr );
		
		fontQuad.SetEnd( new PointF( quad.GetEnd().X, quad.GetEnd().Y ) );
		fontQuad.SetControl1( new PointF( quad.GetControl1().X, quad.GetControl1().Y ) );
		fontQuad.SetControl2( new PointF( quad.GetControl2().X, quad.GetControl2().Y ) );
		t1 = new QuadShape( fontQuad, style );
		t1.quad = fontQuad;
		return t1;
	}

	public ColorValue6 GetStyle()
	{
		return this.style;
	}

	public void SetStyle( ColorValue6 value )

	{
		this.style = value;
	}
	
}

/// <summary>
/// Placement is fixed to Position with a TopLeft anchor, and only top, right and opacity come from
/// stored items. All other metrics return zero or empty values, and the setters and Place change
/// nothing.
/// </summary>
internal sealed class LayoutElement : BaseElement2, LayoutSource, IPlacementLayout, IStyleMetrics, ISized
{
	private LayoutElement2 owner;

	internal override ConfigNode2 CreateInstance()
	{
		return new LayoutElement();
	}

	internal override string GetTagName()
	{
		return StringTable5.Lookup(-844763948);
	}

	internal override string[] GetAliases()
	{
		// The alias list also contains the tag name itself.
		return new string[]{ NameProvider2.GetName(), KeyProvider2.GetKey(), StringTable5.Lookup(-844763948), StringTable5.Lookup(-844423859), NameProvider3.GetName(), StringTable5.Lookup(-844356434), StringTable5.Lookup(-844176840), StringTable5.Lookup(-844176692), StringTable5.Lookup(-844423854) };
	}

	public ValueParser.LayoutDirection GetPlacement()
	{
		return ValueParser.LayoutDirection.Position;
	}

	public LayoutElement2 GetOwner()
	{
		return owner;
	}

	public void SetOwner( LayoutElement2 value )
	{
		owner = value;
	}

	public MarginSet GetOrigin()
	{
		return new MarginSet();
	}

	public ValueParser.AnchorPosition GetSize()
	{
		return ValueParser.AnchorPosition.TopLeft;
	}

	public float GetTop()
	{
		// Looked up by key and converted from the stored number to float.
		return ( float ) FindItem( StringTable5.Lookup(-844726322) ).ToNumber();
	}

	public float GetRight()
	{
		return ( float ) FindItem( StringTable5.Lookup(-844726311) ).ToNumber();
	}

	public float GetBottom()
	{
		return 0f;
	}

	public void SetOffsetX( float value )
	{
	}

	public float GetLeft()
	{
		return 0f;
	}

	public void SetOffsetY( float value )
	{
	}

	public float GetScaleX()
	{
		return 0f;
	}

	public float GetScaleY()
	{
		return 0f;
	}

	public float GetRotation()
	{
		return 0f;
	}

	public float GetSkew()
	{
		return 0f;
	}

	public int GetOpacity()
	{
		// The stored number is truncated to an int.
		return ( int ) FindItem( StringTable5.Lookup(-845003816) ).ToNumber();
	}

	public SizeF Size()
	{
		return SizeF.Empty;
	}

	public void Size( SizeF value )
	{
	}

	public void Place( Canvas2 canvas, PointF location, SizeF size )
	{
	}

	internal override bool IsVisible()
	{
		return true;
	}
}
