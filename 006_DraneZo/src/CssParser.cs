/*
 * Holds several separate pieces that share only the rendering and scripting types around them.
 * EvalSequence runs a list of syntax handlers in order and can pause and resume at a stored
 * position. It turns script exceptions into throw results and binds declared names into a scope. A
 * set of keyword parsers registers keyword values for single style properties. SvgPathWalker turns
 * path segments into device-unit move, line, cubic-curve and close callbacks, tracking the current
 * point and the last control point so smooth curves can be built. The remaining small classes
 * count labelled records, look up items by namespace, build a report from markup, and format
 * points, angles and paints as text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

    internal sealed partial class EvalSequence
    {
        /// <summary>
        /// Statements to run, one handler per entry; replaced by an empty array when null so that
        /// Prepare and the step loop never see null.
        /// </summary>
        private ReadOnlyArray<FillableResource> resources;

        /// <summary>
        /// Optional resource entered and declared on the context before each evaluation pass; when
        /// null that step is skipped.
        /// </summary>
        private readonly FillableResource resource;

        /// <summary>
        /// Set after the first EvaluateNext so that Prepare builds the step array only once per
        /// instance.
        /// </summary>
        private bool prepared;

        private EvalStep[] steps;

        /// <summary>
        /// Index of the next step to run; it advances only when a pass is suspended, and Reset sets
        /// it back to 0.
        /// </summary>
        private uint position;

        /// <summary>
        /// Taken from the host at construction; when true, a suspended execution stops the loop
        /// after the current step so a later call can resume.
        /// </summary>
        private readonly bool stopWhenSuspended;

        public EvalSequence(IStateHost host)
            : this((BlockNode2)host.GetBody())
        {
            // Assigned after the chained constructor has run; the other constructor leaves it
            // false, so those sequences never pause.
            stopWhenSuspended = host.IsReady();
        }

        public EvalSequence(FillableResource resource, ReadOnlyArray<FillableResource> resources)
        {
            this.resource = resource;
            this.resources = resources;
            EnsureResources();
        }

        /// <summary>
        /// Builds one EvalStep per resource. When the context is deferred no function is looked up,
        /// so every step is run through its handler instead of returning a precomputed value.
        /// </summary>
        private void Prepare(EvaluationContext2 context)
        {
            EnsureResources();
            EvalStep[] array = new EvalStep[resources.Count];
            for (int i = 0; i < array.Length; i++)
            {
                FillableResource item = resources[i];
                SyntaxHandler handler = SyntaxHandler.Create(item);
                ScriptValue2 function = context.IsDeferred() ? null : SyntaxHandler.FindFunction(item);
                array[i] = new EvalStep(handler, function);
            }

            steps = array;
        }

        private void EnsureResources()
        {
            if (resources == null)
            {
                resources = new ReadOnlyArray<FillableResource>();
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
        public GraphicsState6 EvaluateNext(EvaluationContext2 context)
        {
            if (!prepared)
            {
                Prepare(context);
                prepared = true;
            }

            if (resource != null)
            {
                // Entry and declaration happen on every call, including resumed ones, before any
                // step runs.
                context.EnterResource(resource);
                context.DeclareResource(resource);
            }

            SyntaxHandler lastHandler = null;
            // Starts from the default state, so an empty step array returns the default state
            // after the two WithRegion calls at the end.
            GraphicsState6 state = GraphicsState6.GetDefault();
            GraphicsState6 previous = state;
            ScriptValue2 lastValue = NullValue3.Instance;
            uint index = position;
            // The array is kept in a local so the catch block can index the step that failed.
            EvalStep[] current = steps;
            try
            {
                for (; index < (uint)current.Length; index++)
                {
                    EvalStep step = current[(int)index];
                    if (step.Result() == null)
                    {
                        lastHandler = step.Origin();
                        state = step.Origin().Generate(context);
                        // A handler can leave a pending binding on the context instead of
                        // throwing. It is turned into a throw state here and the loop stops
                        // without checking the mode.
                        if (context.Context.PendingBinding != null)
                        {
                            state = ResolvePending(context.Context, step.Origin());
                            break;
                        }
                    }
                    else
                    {
                        // A step with a precomputed function value does not run its handler and
                        // yields a return-kind state with that value.
                        state = new GraphicsState6(ResultKind2.Return, step.Result(), (PropertyBagBase)step.Origin().Location);
                    }

                    if (stopWhenSuspended && context.Context.GetExecution().IsSuspended())
                    {
                        // Resumes after this step next time; e.g. a suspension at index 2 makes
                        // the next call start at step 3.
                        position = index + 1u;
                        state = new GraphicsState6(ResultKind2.Return, state.Value, (PropertyBagBase)step.Origin().Location);
                        break;
                    }

                    if ((byte)state.mode != 0)
                    {
                        // The state is given the value of the step before this one, not its own.
                        return state.WithRegion(previous.Value);
                    }

                    previous = state;
                    // Empty values do not replace lastValue, so a trailing empty statement does
                    // not hide an earlier value.
                    if (!state.Value.IsEmpty())
                    {
                        lastValue = state.Value;
                    }
                }
            }
            catch (Exception exception)
            {
                // After any exception the next call starts again from the first step.
                Reset();
                if (exception is ExceptionBase)
                {
                    // index still points at the step that threw, so its handler supplies the
                    // location.
                    state = HandleException(context, exception, current[(int)index].Origin());
                }
                else
                {
                    Context6 runContext = context.Context;
                    ErrorHandler handler = runContext.GetHost().GetErrorHandler();
                    WrappedException2 wrapped;
                    // Other exceptions go to the host's error handler. If there is none, or it
                    // declines, the original exception is rethrown with its stack intact.
                    if (handler == null || !handler.TryHandle(runContext, exception, out wrapped))
                    {
                        throw;
                    }

                    if (lastHandler != null)
                    {
                        // The location is the handler of the last step run through its handler,
                        // not always the step that threw.
                        return new GraphicsState6(ResultKind2.Throw, wrapped.GetRecord(), (PropertyBagBase)lastHandler.Location);
                    }
                }
            }

            return state.WithRegion(lastValue).WithRegion(ScriptValue2.Undefined);
        }

        /// <summary>
        /// Maps three exception kinds to throw states. A wrapped script error keeps its own record.
        /// The other two become new error objects from intrinsic error types, carrying the
        /// exception message. Any other exception is thrown again.
        /// </summary>
        internal static GraphicsState6 HandleException(EvaluationContext2 context, Exception exception, SyntaxHandler handler)
        {
            if (exception is WrappedException2 wrapped)
            {
                return CreateThrow(handler, wrapped);
            }

            if (exception is TargetHolder target)
            {
                // The exception's own target takes priority over the handler location when it is
                // not null.
                return CreateThrow(context.Context.GetRuntime().GetIntrinsics().GetTargetErrorType(), (Exception)target, (PropertyBagBase)(target.GetTarget() ?? handler.Location));
            }

            if (exception is InnerError inner)
            {
                return CreateThrow(context.Context.GetRuntime().GetIntrinsics().GetInnerErrorType(), (Exception)inner, (PropertyBagBase)handler.Location);
            }

            throw exception;
        }

        internal static GraphicsState6 ResolvePending(Context6 context, SyntaxHandler handler)
        {
            // The binding is cleared before the error is built so that later steps do not report
            // it a second time.
            SourceBinding binding = context.PendingBinding;
            context.PendingBinding = null;
            // The pending bag, when set, overrides the handler's location.
            return CreateThrow(binding.GetSource(), binding.GetLabel(), context.PendingBag ?? handler.Location);
        }

        private static GraphicsState6 CreateThrow(ElementRenderer2 renderer, string message, PropertyBagBase location)
        {
            ArrayObject error = renderer.EvaluateName(message);
            return new GraphicsState6(ResultKind2.Throw, (ScriptValue2)error, location);
        }

        private static GraphicsState6 CreateThrow(ElementRenderer2 renderer, Exception exception, PropertyBagBase location)
        {
            ArrayObject error = renderer.EvaluateName(exception.Message);
            return new GraphicsState6(ResultKind2.Throw, (ScriptValue2)error, location);
        }

        /// <summary>
        /// Uses the exception's cause range as the location when it differs from the default range;
        /// otherwise uses the handler's location.
        /// </summary>
        private static GraphicsState6 CreateThrow(SyntaxHandler handler, WrappedException2 exception)
        {
            PropertyBagBase location = handler.Location;
            if (exception.GetCause() != default(SourceRange))
            {
                location = ConverterHelper.ToLocation(exception.GetCause());
            }

            return new GraphicsState6(ResultKind2.Throw, exception.GetRecord(), location);
        }

        /// <summary>
        /// For each declaration, registers every name it declares on the target. Const variables
        /// use SetFlag and all other names use AssignName. Function declarations are then also
        /// bound to a new function object created in the execution environment of the target's
        /// scope.
        /// </summary>
        internal static void BindDeclarations(DataValueBase target, List<Declaration> declarations)
        {
            List<CachedString> names = new List<CachedString>();
            Scope3 environment = target.Scope.GetExecution().Environment;
            for (int i = 0; i < declarations.Count; i++)
            {
                Declaration declaration = declarations[i];
                // One list is reused for all declarations, so it is cleared before each one
                // collects its names.
                names.Clear();
                ConverterHelper.CollectNames((ElementBase)declaration, names);
                for (int j = 0; j < names.Count; j++)
                {
                    CachedString name = names[j];
                    VariableDeclarationNode variable = declaration as VariableDeclarationNode;
                    if (variable != null && variable.GetDeclarationKind() == VariableKind.Const)
                    {
                        target.SetFlag(name, true);
                    }
                    else
                    {
                        target.AssignName(name, false);
                    }
                }

                FunctionDeclarationNode function = declaration as FunctionDeclarationNode;
                if (function != null)
                {
                    AccessorSpec spec = new AccessorSpec(function);
                    string functionName = spec.Name;
                    // The function is created with the environment read once before the loop, so
                    // every function in the list shares it.
                    BindingResult2 binding = target.Scope.GetRuntime().GetIntrinsics().GetFunctionFactory().Create(spec, target, environment);
                    target.Bind((CachedString)functionName, binding);
                }
            }
        }

        internal bool HasRemaining()
        {
            // True only once steps exist and position equals their count; false before the first
            // EvaluateNext.
            return steps != null && position == steps.Length;
        }

        public void Reset()
        {
            position = 0u;
        }

        /// <summary>
        /// Pairs a handler with an optional precomputed value; a null result means the handler must
        /// be run.
        /// </summary>
        private sealed class EvalStep
        {
            private ScriptValue2 result;

            private SyntaxHandler origin;

            public EvalStep(SyntaxHandler origin, ScriptValue2 result)
            {
                SetOrigin(origin);
                SetResult(result);
            }

            public SyntaxHandler Origin()
            {
                return origin;
            }

            private void SetOrigin(SyntaxHandler value)
            {
                origin = value;
            }

            public ScriptValue2 Result()
            {
                return result;
            }

            private void SetResult(ScriptValue2 value)
            {
                result = value;
            }
        }
    }

    /// <summary>
    /// The inherited property parser whose single keyword and initial value are both
    /// ValueCatalog.Palette.CurrentColor.
    /// </summary>
    internal sealed class PrimaryOperator : KeywordParserBase
    {
        private static Registry2<CssValue3> keywords;

        static PrimaryOperator()
        {
            keywords = new Registry2<CssValue3>();
            keywords.Register(StringDecoder2.GetString(1580456671), ValueCatalog.Palette.CurrentColor);
        }

        protected override Registry2<CssValue3> GetKeywordMap()
        {
            return keywords;
        }

        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580377472);
        }

        public override ValueKind2 GetValueType()
        {
            return ValueKind2.Primary;
        }

        public override bool IsInherited()
        {
            return true;
        }

        public override CssValue3 GetInitialValue()
        {
            return ValueCatalog.Palette.CurrentColor;
        }

        public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
        {
            // Compared by reference with the catalog instance. When it matches, the element's
            // computed value for the Color property is returned, so this property follows the
            // element's color.
            if (value == (CssValue3)ValueCatalog.Palette.CurrentColor)
            {
                return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Color));
            }

            return base.ResolveValue(element, engine, boundary, declaration, value, index);
        }
    }

    /// <summary>
    /// Maps three keywords to SignLow, SignMiddle and SignHigh; the property is inherited and
    /// starts at SignMiddle.
    /// </summary>
    internal sealed class SignOperator : NamedValueParser
    {
        private static Registry2<CssValue3> values;

        static SignOperator()
        {
            values = new Registry2<CssValue3>();
            values.Register(StringDecoder2.GetString(1580412310), ValueCatalog.Palette.SignLow);
            values.Register(StringDecoder2.GetString(1580412321), ValueCatalog.Palette.SignMiddle);
            values.Register(StringDecoder2.GetString(1580412339), ValueCatalog.Palette.SignHigh);
        }

        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580377751);
        }

        public override ValueKind2 GetValueType()
        {
            return ValueKind2.Sign;
        }

        public override bool IsInherited()
        {
            return true;
        }

        public override CssValue3 GetInitialValue()
        {
            return ValueCatalog.Palette.SignMiddle;
        }

        public override Registry2<CssValue3> GetValueMap()
        {
            return values;
        }
    }

    /// <summary>
    /// Maps three keywords to the comparison palette values; the property is inherited and starts
    /// at ComparisonDefault.
    /// </summary>
    internal sealed class ComparisonOperator : NamedValueParser
    {
        private static Registry2<CssValue3> values;

        static ComparisonOperator()
        {
            values = new Registry2<CssValue3>();
            values.Register(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.ComparisonDefault);
            values.Register(StringDecoder2.GetString(1580666349), ValueCatalog.Palette.ComparisonFirst);
            values.Register(StringDecoder2.GetString(1580666362), ValueCatalog.Palette.ComparisonSecond);
        }

        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580379218);
        }

        public override ValueKind2 GetValueType()
        {
            return ValueKind2.Comparison;
        }

        public override bool IsInherited()
        {
            return true;
        }

        public override CssValue3 GetInitialValue()
        {
            return ValueCatalog.Palette.ComparisonDefault;
        }

        public override Registry2<CssValue3> GetValueMap()
        {
            return values;
        }
    }

    /// <summary>
    /// A non-inherited property with one registered keyword, whose initial value Standard2 is not
    /// among the map's entries.
    /// </summary>
    internal sealed class NegationOperator : ResolverBase4
    {
        private static readonly Registry2<CssValue3> values;

        static NegationOperator()
        {
            values = new Registry2<CssValue3>();
            values.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.NegationValue);
        }

        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580379806);
        }

        public override ValueKind2 GetValueType()
        {
            return ValueKind2.Negation;
        }

        public override bool IsInherited()
        {
            return false;
        }

        public override CssValue3 GetInitialValue()
        {
            return ValueCatalog.Palette.Standard2;
        }

        public override Registry2<CssValue3> GetValueMap()
        {
            return values;
        }
    }

    /// <summary>
    /// Walks SVG path segments and reports them to overridable callbacks in device units. Quadratic
    /// curves are raised to cubic control points and arcs are split into cubic pieces, so
    /// subclasses only handle move, line, cubic and close.
    /// </summary>
    internal abstract class SvgPathWalker : PathSegmentVisitor
    {
        private PointF current;

        private PointF subpathStart;

        /// <summary>
        /// Control point used for smooth-curve reflection, set by the quadratic and cubic handlers.
        /// </summary>
        private PointF lastControl;

        /// <summary>
        /// Type code of the previous segment, stored by OnSegmentEnd; the smooth handlers check it
        /// to decide whether to reflect lastControl.
        /// </summary>
        private ushort lastSegmentType;

        /// <summary>
        /// Resets all tracked points and the previous type to zero before visiting, so a walk never
        /// inherits state from an earlier path.
        /// </summary>
        public void Begin(List<PathSeg> segments)
        {
            current = default(PointF);
            subpathStart = default(PointF);
            lastControl = default(PointF);
            lastSegmentType = 0;
            VisitPath(segments);
        }

        protected override void VisitMoveToAbs(MoveToAbsSegment segment)
        {
            current.X = UnitConverter.ToDeviceUnits(segment.XCoordinate);
            subpathStart.X = current.X;
            current.Y = UnitConverter.ToDeviceUnits(segment.YCoordinate);
            subpathStart.Y = current.Y;
            OnMoveTo(current);
        }

        protected override void VisitMoveToRel(RelativeMoveToSegment segment)
        {
            // Relative offsets are converted and then added to the current point; e.g. current
            // (10, 20) and converted offsets (5, -3) give (15, 17).
            current.X += UnitConverter.ToDeviceUnits(segment.X);
            // The new point also becomes the subpath start that a later close returns to.
            subpathStart.X = current.X;
            current.Y += UnitConverter.ToDeviceUnits(segment.Y);
            subpathStart.Y = current.Y;
            OnMoveTo(current);
        }

        protected override void VisitLineToAbs(FloatPoint3 segment)
        {
            current.X = UnitConverter.ToDeviceUnits(segment.X);
            current.Y = UnitConverter.ToDeviceUnits(segment.Y);
            OnLineTo(current);
        }

        protected override void VisitLineToRel(Angle segment)
        {
            current.X += UnitConverter.ToDeviceUnits(segment.X);
            current.Y += UnitConverter.ToDeviceUnits(segment.Y);
            OnLineTo(current);
        }

        protected override void VisitVerticalLineToAbs(VerticalLinetoSegment segment)
        {
            // Vertical and horizontal lines change one axis only; the other coordinate is kept
            // from the current point.
            current.Y = UnitConverter.ToDeviceUnits(segment.Y);
            OnLineTo(current);
        }

        protected override void VisitVerticalLineToRel(VerticalLineToRel segment)
        {
            current.Y += UnitConverter.ToDeviceUnits(segment.Y);
            OnLineTo(current);
        }

        protected override void VisitHorizontalLineToAbs(SVGPathSegLinetoHorizontalAbs segment)
        {
            current.X = UnitConverter.ToDeviceUnits(segment.X);
            OnLineTo(current);
        }

        protected override void VisitHorizontalLineToRel(SvgPathSegLinetoHorizontalRel segment)
        {
            current.X += UnitConverter.ToDeviceUnits(segment.X);
            OnLineTo(current);
        }

        protected override void VisitClosePath(ClosePathSegment segment)
        {
            // Closing moves the current point back to the last move target, so relative segments
            // after a close start from there.
            current.X = subpathStart.X;
            current.Y = subpathStart.Y;
            OnClose();
        }

        protected override void VisitSmoothQuadToAbs(PathSegCurvetoQuadraticSmoothAbs segment)
        {
            PointF pointF = new PointF(UnitConverter.ToDeviceUnits(segment.X), UnitConverter.ToDeviceUnits(segment.Y));
            AddSmoothQuad(pointF);
        }

        protected override void VisitSmoothQuadToRel(CurvetoQuadraticSmoothRelSegment segment)
        {
            PointF pointF = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X), current.Y + UnitConverter.ToDeviceUnits(segment.Y));
            AddSmoothQuad(pointF);
        }

        private void AddSmoothQuad(PointF end)
        {
            PointF pointF = default(PointF);
            // Reflects the stored control only when the previous segment's type is one of these
            // four codes. Otherwise the current point serves as the control, which also holds for
            // a smooth curve that opens the path.
            if (lastSegmentType == 19 || lastSegmentType == 18 || lastSegmentType == 9 || lastSegmentType == 8)
            {
                pointF = GeometryHelpers.ReflectPoint(lastControl, current);
            }
            else
            {
                pointF = current;
            }

            // The derived control is stored so a following smooth quadratic can reflect it again.
            lastControl = pointF;
            // The quadratic is passed on as a cubic: the helper returns the two cubic control
            // points for start, control and end.
            PointF[] array = GeometryHelper4.GetBezierControlPoints(current, pointF, end);
            OnCurveTo(array[0], array[1], end);
            current = end;
        }

        protected override void VisitQuadToAbs(CurvetoQuadraticAbsSegment segment)
        {
            PointF pointF = new PointF(UnitConverter.ToDeviceUnits(segment.X1), UnitConverter.ToDeviceUnits(segment.Y1));
            PointF pointF2 = new PointF(UnitConverter.ToDeviceUnits(segment.X), UnitConverter.ToDeviceUnits(segment.Y));
            AddQuad(pointF, pointF2);
        }

        protected override void VisitQuadToRel(QuadraticRelSegment segment)
        {
            // Both the control and the end are offset from the start point, because current is not
            // moved until AddQuad finishes.
            PointF pointF = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X1), current.Y + UnitConverter.ToDeviceUnits(segment.Y1));
            PointF pointF2 = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X), current.Y + UnitConverter.ToDeviceUnits(segment.Y));
            AddQuad(pointF, pointF2);
        }

        private void AddQuad(PointF control, PointF end)
        {
            lastControl = control;
            PointF[] array = GeometryHelper4.GetBezierControlPoints(current, control, end);
            OnCurveTo(array[0], array[1], end);
            current = end;
        }

        protected override void VisitSmoothCubicToAbs(PathSegCubicSmoothAbs segment)
        {
            PointF pointF = new PointF(UnitConverter.ToDeviceUnits(segment.X2), UnitConverter.ToDeviceUnits(segment.Y2));
            PointF pointF2 = new PointF(UnitConverter.ToDeviceUnits(segment.X), UnitConverter.ToDeviceUnits(segment.Y));
            AddSmoothCubic(pointF, pointF2);
        }

        protected override void VisitSmoothCubicToRel(CubicSmoothRelSegment segment)
        {
            PointF pointF = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X2), current.Y + UnitConverter.ToDeviceUnits(segment.Y2));
            PointF pointF2 = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X), current.Y + UnitConverter.ToDeviceUnits(segment.Y));
            AddSmoothCubic(pointF, pointF2);
        }

        private void AddSmoothCubic(PointF control, PointF end)
        {
            PointF pointF = default(PointF);
            // Checks a different set of type codes than AddSmoothQuad, so a smooth cubic reflects
            // only after segments of those types.
            if (lastSegmentType == 16 || lastSegmentType == 17 || lastSegmentType == 6 || lastSegmentType == 7)
            {
                pointF = GeometryHelpers.ReflectPoint(lastControl, current);
            }
            else
            {
                pointF = current;
            }

            OnCurveTo(pointF, control, end);
            // The explicit second control, not the reflected first one, is what the next smooth
            // cubic reflects.
            lastControl = control;
            current = end;
        }

        protected override void VisitCubicToAbs(PathSegCurvetoCubicAbs segment)
        {
            PointF pointF = new PointF(UnitConverter.ToDeviceUnits(segment.X1), UnitConverter.ToDeviceUnits(segment.Y1));
            PointF pointF2 = new PointF(UnitConverter.ToDeviceUnits(segment.X2), UnitConverter.ToDeviceUnits(segment.Y2));
            current.X = UnitConverter.ToDeviceUnits(segment.X);
            current.Y = UnitConverter.ToDeviceUnits(segment.Y);
            AddCubic(pointF, pointF2);
        }

        protected override void VisitCubicToRel(CurvetoCubicRelSegment segment)
        {
            // Controls are computed from the start point before current is moved to the end;
            // reversing the order would offset them from the end point.
            PointF pointF = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X1), current.Y + UnitConverter.ToDeviceUnits(segment.Y1));
            PointF pointF2 = new PointF(current.X + UnitConverter.ToDeviceUnits(segment.X2), current.Y + UnitConverter.ToDeviceUnits(segment.Y2));
            current.X += UnitConverter.ToDeviceUnits(segment.X);
            current.Y += UnitConverter.ToDeviceUnits(segment.Y);
            AddCubic(pointF, pointF2);
        }

        private void AddCubic(PointF control1, PointF control2)
        {
            // Uses current as the curve's end, so both cubic visitors must update current before
            // calling this.
            OnCurveTo(control1, control2, current);
            lastControl = control2;
        }

        protected override void VisitArcToAbs(ArcAbsPathSegment segment)
        {
            PointF pointF = new PointF(UnitConverter.ToDeviceUnits(segment.X), UnitConverter.ToDeviceUnits(segment.Y));
            AddArc(current, pointF, UnitConverter.ToDeviceUnits(segment.RadiusX), UnitConverter.ToDeviceUnits(segment.RadiusY), segment.Angle, segment.LargeArcFlag, segment.SweepFlag);
            current = pointF;
        }

        protected override void VisitArcToRel(SvgPathSegArcRel segment)
        {
            PointF pointF = new PointF(UnitConverter.ToDeviceUnits(segment.X) + current.X, UnitConverter.ToDeviceUnits(segment.Y) + current.Y);
            AddArc(current, pointF, UnitConverter.ToDeviceUnits(segment.R1), UnitConverter.ToDeviceUnits(segment.R2), segment.Angle, segment.LargeArcFlag, segment.SweepFlag);
            current = pointF;
        }

        /// <summary>
        /// Records the type of each finished segment for the smooth-curve checks that follow.
        /// </summary>
        protected override void OnSegmentEnd(PathSeg segment)
        {
            lastSegmentType = segment.PathSegType;
        }

        private void AddArc(PointF start, PointF end, float radiusX, float radiusY, float angle, bool largeArc, bool sweep)
        {
            int result;
            List<PointF> list = GeometryHelpers.BuildArcCurves(start.X, start.Y, radiusX, radiusY, angle, largeArc, sweep, end.X, end.Y, out result);
            // A result of -1 or 0 draws a straight line to the end instead of curves.
            if (result == -1)
            {
                OnLineTo(end);
            }
            else if (result == 0)
            {
                OnLineTo(end);
            }
            else
            {
                // The arc points are read in groups of three as control1, control2 and end for
                // each cubic piece.
                for (int i = 0; i < list.Count; i += 3)
                {
                    OnCurveTo(list[i], list[i + 1], list[i + 2]);
                }
            }
        }

        /// <summary>
        /// The four callbacks do nothing by default; subclasses override the ones they need.
        /// </summary>
        protected virtual void OnMoveTo(PointF point)
        {
        }

        protected virtual void OnLineTo(PointF point)
        {
        }

        protected virtual void OnCurveTo(PointF control1, PointF control2, PointF end)
        {
        }

        protected virtual void OnClose()
        {
        }
    }

    /// <summary>
    /// Keeps a running total of counts with one labelled entry per Record call.
    /// </summary>
    internal sealed class RecordBuffer
    {
        private int total;

        private List<LabelCount> entries;

        public int CurrentCount()
        {
            return total;
        }

        /// <summary>
        /// Returns null until the first Record call creates the list; the list itself is returned,
        /// not a copy.
        /// </summary>
        public List<LabelCount> Entries()
        {
            return entries;
        }

        public void Clear()
        {
            total = 0;
            // Keeps the existing list instance and only empties it.
            if (entries != null)
            {
                entries.Clear();
            }
        }

        public void Record(NumberingBase numbering, int count)
        {
            // Duplicate names are not merged: each call adds its own entry, and the total grows by
            // count.
            total += count;
            if (entries == null)
            {
                entries = new List<LabelCount>();
            }

            entries.Add(new LabelCount(numbering.GetName(), count));
        }
    }

    [ComVisible(true)]
    [Scope(ElementKind.Node)]
    internal sealed partial class VisitableNode7 : FormulaNode
    {
        internal override string GetNodeName()
        {
            return StringDecoder2.GetString(1580269036);
        }

        /// <summary>
        /// Factory passed the exporter, buffer and range directly to the constructor.
        /// </summary>
        internal static FormulaNode Create13(Exporter exporter, TextBuffer buffer, IndexRange range)
        {
            return new VisitableNode7(exporter, buffer, range);
        }

        public override void Accept(NodeVisitor7 visitor)
        {
            // Double dispatch: the visitor receives this node through its VisitStyle method.
            visitor.VisitStyle(this);
        }
    }

    [ComVisible(true)]
    [Scope(ElementKind.Node)]
    internal sealed class NamedItemGroup : TreeNode6
    {
        private sealed class NameFilter
        {
            public string name;

            internal bool Matches(NamedItemList item)
            {
                // The lowercased namespace URI is compared with the lowercased name, so case does
                // not matter. A null name throws here.
                return item.GetNamespaceUri().ToLower().Equals(name.ToLower());
            }
        }

        private readonly NamedItemList[] items;

        internal NamedItemGroup(string name, NamedItemList[] items)
            : base(name)
        {
            this.items = items;
        }

        /// <summary>
        /// Returns the first item whose namespace matches the name, or null when none does or the
        /// array is empty.
        /// </summary>
        public NamedItemList FindByName(string name)
        {
            NameFilter filter = new NameFilter();
            filter.name = name;
            if (items.Length != 0)
            {
                return items.FirstOrDefault(filter.Matches);
            }

            return null;
        }

        public NamedItemList[] GetItems()
        {
            return items;
        }

        internal override IList<TreeNode6> GetChildren()
        {
            // Hands out the stored array itself as the child list, so changes through either
            // reference are shared.
            return items;
        }
    }

    internal sealed class ReferenceResolver4
    {
        /// <summary>
        /// Loads the markup content, links node identifiers, and renders a report titled with the
        /// loader's header text. For a non-empty path, the directory becomes the title and the file
        /// name the header; an empty path keeps the loader's defaults.
        /// </summary>
        public static string ProcessFile(string content, string path)
        {
            MarkupLoader loader = new MarkupLoader();
            if (path.Length > 0)
            {
                loader.TitleText = Path.GetDirectoryName(path);
            }

            if (path.Length > 0)
            {
                loader.HeaderText = Path.GetFileName(path);
            }

            loader.ReadXml(content, loader, true);
            loader.LinkNodeIdentifiers();
            ReportBuilder4 builder = new ReportBuilder4(loader, loader.HeaderText);
            return builder.Render();
        }
    }

    internal sealed class PointTextFormatter : TypedHandler<SvgPoint>
    {
        public override string Format(SvgPoint point, TextState2 options)
        {
            // The comma is passed as the first format argument, followed by X and Y, each
            // serialized as a float.
            return string.Format(StringDecoder2.GetString(1580335730), (object)',', (object)SerializerRegistry.Serialize<float>(point.X), (object)SerializerRegistry.Serialize<float>(point.Y));
        }
    }

    internal sealed class AnimatedLengthFormatter : TypedHandler<SVGAnimatedAngle>
    {
        public override string Format(SVGAnimatedAngle value, TextState2 options)
        {
            // The options flag picks the value: false gives the base angle, true the animated one.
            if (!options.GetFlag())
            {
                return SerializerRegistry.Serialize<SvgAngle>(value.BaseVal);
            }

            return SerializerRegistry.Serialize<SvgAngle>(value.AnimVal);
        }
    }

    internal static class PaintFormatter
    {
        /// <summary>
        /// Returns the paint's text form and a flag that is true only when a solid fill is written
        /// as a reference. Null, texture and linear-gradient paints give fixed strings with false,
        /// and any other non-solid type throws NotSupportedException.
        /// </summary>
        internal static Tuple<string, bool> DescribePaint(IPaint paint)
        {
            if (paint == null)
            {
                return Tuple.Create<string, bool>(StringDecoder2.GetString(1580699529), false);
            }

            if (paint.Type != FillKind.Solid)
            {
                if (paint.Type == FillKind.Texture)
                {
                    return Tuple.Create<string, bool>(StringDecoder2.GetString(1580718449), false);
                }

                if (paint.Type == FillKind.LinearGradient)
                {
                    return Tuple.Create<string, bool>(StringDecoder2.GetString(1580718449), false);
                }

                throw new NotSupportedException(StringDecoder2.GetString(1580335273));
            }

            SolidFill solid = paint as SolidFill;
            if (solid != null)
            {
                return Tuple.Create<string, bool>(string.Format(StringDecoder2.GetString(1580448029), (object)solid.GetValue().GetReference()), true);
            }

            // Solid paints that are not SolidFill must provide IColorProvider, since the cast
            // throws otherwise.
            Color color = ((IColorProvider)paint).FillColor();
            return Tuple.Create<string, bool>(string.Format(StringDecoder2.GetString(1580335237), new object[4]
            {
                color.R,
                color.G,
                color.B,
                (color.A == 255) ? ((object)StringDecoder2.GetString(1580726572)) : ((object)ValueConverter6.FormatFloatTwo(color.A / 255f))
            }), false);
        }
    }

    internal sealed class RefreshCommand : ReportElement
    {
        public override string ElementName()
        {
            return StringDecoder2.GetString(1580655810);
        }

        public override void EmitEnd()
        {
            // Bindings are loaded only at the end; the begin and body steps do nothing.
            LoadBindings(this);
        }

        public override void EmitBody(LayoutNode6 node)
        {
        }

        public override void EmitBegin(LayoutNode6 node)
        {
        }
    }
