/// <summary>
/// Describes a 2D canvas API to a Host as a set of nodes. Accept registers six callbacks, each
/// under a decoded key: a GradientAdapter node, a PatternAdapter node, the CanvasContext2D node, a
/// RasterImage2 node, a WidthProvider node and an IPathTarget node. Each callback configures a
/// NodeDefinition.Builder2 in three steps: it fixes the wrapped type with SetType, adds properties
/// (name, value type, getter and sometimes setter), and adds function bindings (name, optional
/// result type, ordered argument rules, handler). The handlers are thin delegates that forward to
/// one member of the wrapped object. The nested DelegateCache keeps almost every delegate in a
/// static field, built on first use and reused after that, and its single Instance supplies the
/// methods those delegates point at.
/// </summary>
internal sealed class CanvasStateBinder : IEntryAcceptor
{
    /// <summary>
    /// Makes six Register calls in a fixed sequence, each pairing a decoded key with an Action that
    /// configures one node. Accept itself only hands the callbacks over; when they run is up to
    /// Register. Most callbacks come from static DelegateCache fields, so a second Accept gives the
    /// host the same delegate objects as the first. The exceptions are the RasterImage2 callback
    /// and the inline function bindings inside the canvas chain, whose outer Action is allocated
    /// again each time it is reached.
    /// </summary>
    public void Accept(Host host)
    {
        // Gradient node. The cached callback targets BindPathHandler, which adds one colour-stop
        // function to GradientAdapter. The `x ?? (x = new ...)` shape is the lazy cache used
        // throughout the file. The first evaluation stores the new delegate in the static field
        // and returns it, and later evaluations return the stored one.
        host.Register(
            StringDecoder2.GetString(1580454765),
            DelegateCache.GradientSetupHandler ?? (DelegateCache.GradientSetupHandler = new System.Action<NodeDefinition.Builder2>(DelegateCache.Instance.BindPathHandler)));

        // Pattern node. BindPattern wraps PatternAdapter and adds a single function whose one
        // matrix argument is forwarded through SetPatternTransform. It is cached in
        // SetupStateBinder like the other node callbacks.
        host.Register(
            StringDecoder2.GetString(1580454776),
            DelegateCache.SetupStateBinder ?? (DelegateCache.SetupStateBinder = new System.Action<NodeDefinition.Builder2>(DelegateCache.Instance.BindPattern)));

        // Canvas-context node, which holds most of the file. Only the outer lambda is cached in
        // CanvasSetupHandler. The builder chain inside it runs every time the host invokes the
        // callback, and on each run it re-reads the static fields, creating only the delegates
        // that are still null.
        host.Register(
            StringDecoder2.GetString(1580454660),
            DelegateCache.CanvasSetupHandler ?? (DelegateCache.CanvasSetupHandler = new System.Action<NodeDefinition.Builder2>(node =>
            {
                // Wraps CanvasContext2D. Properties are added first through AddNrqItem
                // (Action<PropertyDefinition.Builder2>), then functions through AddJgzItem
                // (Action<FunctionBinding.Builder2>). In every canvas handler the first parameter
                // is the CanvasContext2D receiver, and the remaining parameters line up in order
                // with the AddRule calls. Several function names are registered more than once.
                // The fill name, for example, backs five bindings: no argument, a string, a
                // FillRule, a path, and a path with a FillRule. These bindings differ only in rule
                // count and rule types, so editing one rule list can make two entries
                // indistinguishable.
                node.SetType<CanvasContext2D>(10)
                    .AddNrqItem(DelegateCache.CanvasPropertyBinder ?? (DelegateCache.CanvasPropertyBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineCanvas)))
                    .AddNrqItem(DelegateCache.GlobalAlphaBinder ?? (DelegateCache.GlobalAlphaBinder = new System.Action<PropertyDefinition.Builder2>(property => property
                        .WithName(StringDecoder2.GetString(1580455419))
                        .WithValueDatum(MessageSchema.DoubleColumn)
                        .WithAccessors(
                            DelegateCache.GlobalAlphaGetter ?? (DelegateCache.GlobalAlphaGetter = new System.Func<CanvasContext2D, double>(DelegateCache.Instance.GetGlobalAlpha)),
                            DelegateCache.GlobalAlphaSetter ?? (DelegateCache.GlobalAlphaSetter = new System.Action<CanvasContext2D, double>(DelegateCache.Instance.SetGlobalAlpha))))))
                    .AddNrqItem(DelegateCache.GlobalCompositeOperationBinder ?? (DelegateCache.GlobalCompositeOperationBinder = new System.Action<PropertyDefinition.Builder2>(property => property
                        .WithName(StringDecoder2.GetString(1580455301))
                        .WithValueDatum(MessageSchema.StringColumn)
                        .WithAccessors(
                            DelegateCache.GlobalCompositeOperationGetter ?? (DelegateCache.GlobalCompositeOperationGetter = new System.Func<CanvasContext2D, string>(DelegateCache.Instance.GetGlobalCompositeOperation)),
                            DelegateCache.GlobalCompositeOperationSetter ?? (DelegateCache.GlobalCompositeOperationSetter = new System.Action<CanvasContext2D, string>(DelegateCache.Instance.SetGlobalCompositeOperation))))))
                    .AddNrqItem(DelegateCache.StrokeStyleBinder ?? (DelegateCache.StrokeStyleBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineStrokeStyle)))
                    .AddNrqItem(DelegateCache.FillStyleBinder ?? (DelegateCache.FillStyleBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineFillStyle)))
                    .AddNrqItem(DelegateCache.ImageSmoothingBinder ?? (DelegateCache.ImageSmoothingBinder = new System.Action<PropertyDefinition.Builder2>(property => property
                        .WithName(StringDecoder2.GetString(1580454980))
                        .WithValueDatum(MessageSchema.BoolColumn)
                        .WithAccessors(
                            DelegateCache.ImageSmoothingGetter ?? (DelegateCache.ImageSmoothingGetter = new System.Func<CanvasContext2D, bool>(DelegateCache.Instance.GetImageSmoothing)),
                            DelegateCache.ImageSmoothingSetter ?? (DelegateCache.ImageSmoothingSetter = new System.Action<CanvasContext2D, bool>(DelegateCache.Instance.SetImageSmoothing))))))
                    .AddNrqItem(DelegateCache.ShadowOffsetXBinder ?? (DelegateCache.ShadowOffsetXBinder = new System.Action<PropertyDefinition.Builder2>(property => property
                        .WithName(StringDecoder2.GetString(1580455016))
                        .WithValueDatum(MessageSchema.DoubleColumn)
                        .WithAccessors(
                            DelegateCache.ShadowOffsetXGetter ?? (DelegateCache.ShadowOffsetXGetter = new System.Func<CanvasContext2D, double>(DelegateCache.Instance.GetShadowOffsetX)),
                            DelegateCache.ShadowOffsetXSetter ?? (DelegateCache.ShadowOffsetXSetter = new System.Action<CanvasContext2D, double>(DelegateCache.Instance.SetShadowOffsetX))))))
                    .AddNrqItem(DelegateCache.ShadowOffsetYBinder ?? (DelegateCache.ShadowOffsetYBinder = new System.Action<PropertyDefinition.Builder2>(property => property
                        .WithName(StringDecoder2.GetString(1580455028))
                        .WithValueDatum(MessageSchema.DoubleColumn)
                        .WithAccessors(
                            DelegateCache.ShadowOffsetYGetter ?? (DelegateCache.ShadowOffsetYGetter = new System.Func<CanvasContext2D, double>(DelegateCache.Instance.GetShadowOffsetY)),
                            DelegateCache.ShadowOffsetYSetter ?? (DelegateCache.ShadowOffsetYSetter = new System.Action<CanvasContext2D, double>(DelegateCache.Instance.SetShadowOffsetY))))))
                    .AddNrqItem(DelegateCache.ShadowBlurBinder ?? (DelegateCache.ShadowBlurBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineShadowBlur)))
                    .AddNrqItem(DelegateCache.ShadowColorBinder ?? (DelegateCache.ShadowColorBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineShadowColor)))
                    .AddNrqItem(DelegateCache.LineWidthBinder ?? (DelegateCache.LineWidthBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineLineWidth)))
                    .AddNrqItem(DelegateCache.LineCapBinder ?? (DelegateCache.LineCapBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineLineCap)))
                    .AddNrqItem(DelegateCache.LineJoinBinder ?? (DelegateCache.LineJoinBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineLineJoin)))
                    .AddNrqItem(DelegateCache.MiterLimitBinder ?? (DelegateCache.MiterLimitBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineMiterLimit)))
                    .AddNrqItem(DelegateCache.LineDashOffsetBinder ?? (DelegateCache.LineDashOffsetBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineLineDashOffset)))
                    .AddNrqItem(DelegateCache.FontBinder ?? (DelegateCache.FontBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineFont)))
                    .AddNrqItem(DelegateCache.TextAlignBinder ?? (DelegateCache.TextAlignBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineTextAlign)))
                    .AddNrqItem(DelegateCache.TextBaselineBinder ?? (DelegateCache.TextBaselineBinder = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineTextBaseline)))
                    .AddJgzItem(DelegateCache.FillStringBinder ?? (DelegateCache.FillStringBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineFillWithString)))
                    .AddJgzItem(DelegateCache.SaveActionBinder ?? (DelegateCache.SaveActionBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineSave)))
                    .AddJgzItem(DelegateCache.RestoreActionBinder ?? (DelegateCache.RestoreActionBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineRestore)))
                    .AddJgzItem(DelegateCache.MoveToBinder ?? (DelegateCache.MoveToBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineScale)))
                    .AddJgzItem(DelegateCache.RotateBinder ?? (DelegateCache.RotateBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineRotate)))
                    .AddJgzItem(DelegateCache.TranslateActionBinder ?? (DelegateCache.TranslateActionBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineTranslate)))
                    .AddJgzItem(DelegateCache.TransformBinder ?? (DelegateCache.TransformBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineTransform)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455387))
                        .AddRule(StringDecoder2.GetString(1580565531), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580711592), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580665465), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580565523), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580565547), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580565539), MessageSchema.DoubleColumn, false)
                        .WithHandler(DelegateCache.SetTransformAction ?? (DelegateCache.SetTransformAction = new System.Action<CanvasContext2D, double, double, double, double, double, double>(DelegateCache.Instance.InvokeSetTransform)))))
                    .AddJgzItem(DelegateCache.FillCallBinder ?? (DelegateCache.FillCallBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineResetTransform)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455793))
                        .WithOption(Bindings.GradientBinding)
                        .AddRule(StringDecoder2.GetString(1580455706), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580455725), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580455716), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580455743), MessageSchema.DoubleColumn, false)
                        .WithHandler(DelegateCache.MeasureCall ?? (DelegateCache.MeasureCall = new System.Func<CanvasContext2D, double, double, double, double, IGradientBuilder>(DelegateCache.Instance.InvokeCreateLinearGradient)))))
                    .AddJgzItem(DelegateCache.MeasureExtendedBinder ?? (DelegateCache.MeasureExtendedBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineCreateRadialGradient)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455909))
                        .WithOption(Bindings.SizeBinding)
                        .AddRule(StringDecoder2.GetString(1580688911), SharedKeys.ImageElementKey, false)
                        .AddRule(StringDecoder2.GetString(1580455921), MessageSchema.StringColumn, false)
                        .WithHandler(DelegateCache.DrawTextCall ?? (DelegateCache.DrawTextCall = new System.Func<CanvasContext2D, HtmlImageElement, string, ICanvasTransform>(DelegateCache.Instance.InvokeCreateImagePattern)))))
                    .AddJgzItem(DelegateCache.DrawTextWithBoxBinder ?? (DelegateCache.DrawTextWithBoxBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineCreateCanvasPattern)))
                    .AddJgzItem(DelegateCache.ClearRectBinder ?? (DelegateCache.ClearRectBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineClearRect)))
                    .AddJgzItem(DelegateCache.FillRectBinder ?? (DelegateCache.FillRectBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineFillRect)))
                    .AddJgzItem(DelegateCache.StrokeRectBinder ?? (DelegateCache.StrokeRectBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineStrokeRect)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455856))
                        .WithHandler(DelegateCache.SaveCall ?? (DelegateCache.SaveCall = new System.Action<CanvasContext2D>(context => context.Stroke())))))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580674877))
                        .WithHandler(DelegateCache.RestoreCall ?? (DelegateCache.RestoreCall = new System.Action<CanvasContext2D>(context => context.Fill())))))
                    .AddJgzItem(DelegateCache.ClipBinder ?? (DelegateCache.ClipBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineFillWithRule)))
                    .AddJgzItem(DelegateCache.FillPathBinder ?? (DelegateCache.FillPathBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineFillPath)))
                    .AddJgzItem(DelegateCache.StrokePathBinder ?? (DelegateCache.StrokePathBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineFillPathWithRule)))
                    .AddJgzItem(DelegateCache.ResetTransformBinder ?? (DelegateCache.ResetTransformBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineClip)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455509))
                        .AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false)
                        .WithHandler(DelegateCache.FillPathWithRuleCall ?? (DelegateCache.FillPathWithRuleCall = new System.Action<CanvasContext2D, IPathTarget>(DelegateCache.Instance.InvokeClipPath)))))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455528))
                        .AddRule(StringDecoder2.GetString(1580596839), MessageSchema.SchemaSlot028, false)
                        .WithHandler(DelegateCache.ImageDataPutCall ?? (DelegateCache.ImageDataPutCall = new System.Action<CanvasContext2D, Element6>((context, filter) => context.SetFilter(filter))))))
                    .AddJgzItem(DelegateCache.ResetBinder ?? (DelegateCache.ResetBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineClipWithRule)))
                    .AddJgzItem(DelegateCache.StrokePathWithRuleBinder ?? (DelegateCache.StrokePathWithRuleBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineClipWithFillRule)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580726051))
                        .AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false)
                        .AddRule(StringDecoder2.GetString(1580455067), Bindings.KindBinding, false)
                        .WithHandler(DelegateCache.ClipWithRuleCall ?? (DelegateCache.ClipWithRuleCall = new System.Action<CanvasContext2D, IPathTarget, FillRule>(DelegateCache.Instance.InvokeClipPathWithRule)))))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455536))
                        .WithOption(MessageSchema.BoolColumn)
                        .AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false)
                        .WithHandler(DelegateCache.IsPointInPathTest ?? (DelegateCache.IsPointInPathTest = new System.Func<CanvasContext2D, double, double, bool>((context, x, y) => context.IsPointInPath(x, y))))))
                    .AddJgzItem(DelegateCache.IsPointInPathTestBinder ?? (DelegateCache.IsPointInPathTestBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineIsPointInPathWithRule)))
                    .AddJgzItem(DelegateCache.IsPointInPathPathBinder ?? (DelegateCache.IsPointInPathPathBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineIsPointInPathOfPath)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455536))
                        .WithOption(MessageSchema.BoolColumn)
                        .AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false)
                        .AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580455067), Bindings.KindBinding, false)
                        .WithHandler(DelegateCache.IsPointInPathPathRuleTest ?? (DelegateCache.IsPointInPathPathRuleTest = new System.Func<CanvasContext2D, IPathTarget, double, double, FillRule, bool>(DelegateCache.Instance.InvokeIsPointInPathOfPathWithRule)))))
                    .AddJgzItem(DelegateCache.IsPointInStrokeBinder ?? (DelegateCache.IsPointInStrokeBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineIsPointInStroke)))
                    .AddJgzItem(DelegateCache.FillTextBinder ?? (DelegateCache.FillTextBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineFillText)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455466))
                        .AddRule(StringDecoder2.GetString(1580669769), MessageSchema.StringColumn, false)
                        .AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580438582), MessageSchema.ObjectColumn, false)
                        .WithHandler(DelegateCache.FillTextWithWidthCall ?? (DelegateCache.FillTextWithWidthCall = new System.Action<CanvasContext2D, string, double, double, object>(DelegateCache.Instance.InvokeFillTextWithWidth)))))
                    .AddJgzItem(DelegateCache.StrokeTextBinder ?? (DelegateCache.StrokeTextBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineStrokeText)))
                    .AddJgzItem(DelegateCache.StrokeTextWithWidthBinder ?? (DelegateCache.StrokeTextWithWidthBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineStrokeTextWithWidth)))
                    .AddJgzItem(DelegateCache.MeasureTextBinder ?? (DelegateCache.MeasureTextBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineMeasureText)))
                    .AddJgzItem(DelegateCache.DrawImageBinder ?? (DelegateCache.DrawImageBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineDrawImage)))
                    .AddJgzItem(DelegateCache.DrawImageElementBinder ?? (DelegateCache.DrawImageElementBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineDrawCanvas)))
                    .AddJgzItem(DelegateCache.DrawImageRectBinder ?? (DelegateCache.DrawImageRectBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineDrawImageScaled)))
                    .AddJgzItem(DelegateCache.DrawImageElementRectBinder ?? (DelegateCache.DrawImageElementRectBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineDrawCanvasScaled)))
                    .AddJgzItem(DelegateCache.DrawImageSliceBinder ?? (DelegateCache.DrawImageSliceBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineDrawImageSlice)))
                    .AddJgzItem(DelegateCache.DrawImageElementSliceBinder ?? (DelegateCache.DrawImageElementSliceBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineDrawCanvasSlice)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580455570))
                        .AddRule(StringDecoder2.GetString(1580718051), MessageSchema.StringColumn, false)
                        .WithHandler(DelegateCache.SetFilterCall ?? (DelegateCache.SetFilterCall = new System.Action<CanvasContext2D, string>(DelegateCache.Instance.InvokeResetDash)))))
                    .AddJgzItem(DelegateCache.ResetClipBinder ?? (DelegateCache.ResetClipBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineClosePath)))
                    .AddJgzItem(DelegateCache.CreateImageDataBinder ?? (DelegateCache.CreateImageDataBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineCreateImageData)))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580454214))
                        .WithOption(Bindings.FlagBinding)
                        .AddRule(StringDecoder2.GetString(1580717580), Bindings.FlagBinding, false)
                        .WithHandler(DelegateCache.GetImageDataFunc ?? (DelegateCache.GetImageDataFunc = new System.Func<CanvasContext2D, IImageData, IImageData>((context, imageData) => context.CreateImageData(imageData))))))
                    .AddJgzItem(new System.Action<FunctionBinding.Builder2>(function => function
                        .WithName(StringDecoder2.GetString(1580454252))
                        .WithOption(Bindings.FlagBinding)
                        .AddRule(StringDecoder2.GetString(1580455552), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580455579), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580630161), MessageSchema.DoubleColumn, false)
                        .AddRule(StringDecoder2.GetString(1580630519), MessageSchema.DoubleColumn, false)
                        .WithHandler(DelegateCache.GetImageDataRectFunc ?? (DelegateCache.GetImageDataRectFunc = new System.Func<CanvasContext2D, double, double, double, double, IImageData>(DelegateCache.Instance.InvokeGetImageData)))))
                    .AddJgzItem(DelegateCache.PutImageDataBinder ?? (DelegateCache.PutImageDataBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefinePutImageData)))
                    .AddJgzItem(DelegateCache.PutImageDataDirtyBinder ?? (DelegateCache.PutImageDataDirtyBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefinePutImageDataDirty)))
                    .AddJgzItem(DelegateCache.SetLineDashBinder ?? (DelegateCache.SetLineDashBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineSetLineDash)))
                    .AddJgzItem(DelegateCache.GetLineDashBinder ?? (DelegateCache.GetLineDashBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineGetLineDash)))
                    .AddJgzItem(DelegateCache.ResetTransformStateBinder ?? (DelegateCache.ResetTransformStateBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineCloseSubpath)))
                    .AddJgzItem(DelegateCache.TranslateBinder ?? (DelegateCache.TranslateBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineMoveTo)))
                    .AddJgzItem(DelegateCache.ScaleBinder ?? (DelegateCache.ScaleBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineLineTo)))
                    .AddJgzItem(DelegateCache.SetTransformQuadBinder ?? (DelegateCache.SetTransformQuadBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineQuadraticCurveTo)))
                    .AddJgzItem(DelegateCache.SetTransformSixBinder ?? (DelegateCache.SetTransformSixBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineBezierCurveTo)))
                    .AddJgzItem(DelegateCache.ArcToBinder ?? (DelegateCache.ArcToBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineArcTo)))
                    .AddJgzItem(DelegateCache.QuadraticCurveBinder ?? (DelegateCache.QuadraticCurveBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineRect)))
                    .AddJgzItem(DelegateCache.BezierCurveBinder ?? (DelegateCache.BezierCurveBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineArc)))
                    .AddJgzItem(DelegateCache.EllipseBinder ?? (DelegateCache.EllipseBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineArcWithDirection)))
                    .AddJgzItem(DelegateCache.BezierCurveExtendedBinder ?? (DelegateCache.BezierCurveExtendedBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineEllipse)))
                    .AddJgzItem(DelegateCache.EllipseExtendedBinder ?? (DelegateCache.EllipseExtendedBinder = new System.Action<FunctionBinding.Builder2>(DelegateCache.Instance.DefineEllipseWithDirection)));
            })));

        // RasterImage2 node with three read-only properties: width and height as ulong
        // (UlongColumn), and the pixel buffer through DefineImageData. This is the only
        // registration whose outer Action is not cached, so a new one is made on each Accept; the
        // property callbacks and getters inside it are cached. The width property uses the same
        // decoded name as DefineTextWidth, but there it is a double.
        host.Register(
            StringDecoder2.GetString(1580454693),
            new System.Action<NodeDefinition.Builder2>(node => node
                .SetType<RasterImage2>(10)
                .AddNrqItem(DelegateCache.SizeStateStep ?? (DelegateCache.SizeStateStep = new System.Action<PropertyDefinition.Builder2>(property => property
                    .WithName(StringDecoder2.GetString(1580724628))
                    .WithValueDatum(MessageSchema.UlongColumn)
                    .WithGetter(DelegateCache.GetWidthFunc ?? (DelegateCache.GetWidthFunc = new System.Func<RasterImage2, ulong>(DelegateCache.Instance.GetImageWidth))))))
                .AddNrqItem(DelegateCache.SizeHeightStep ?? (DelegateCache.SizeHeightStep = new System.Action<PropertyDefinition.Builder2>(property => property
                    .WithName(StringDecoder2.GetString(1580725828))
                    .WithValueDatum(MessageSchema.UlongColumn)
                    .WithGetter(DelegateCache.GetHeightFunc ?? (DelegateCache.GetHeightFunc = new System.Func<RasterImage2, ulong>(DelegateCache.Instance.GetImageHeight))))))
                .AddNrqItem(DelegateCache.DataStep ?? (DelegateCache.DataStep = new System.Action<PropertyDefinition.Builder2>(DelegateCache.Instance.DefineImageData)))));

        // WidthProvider node. The cached delegate is stored in ImageDataBinderRoot and points at
        // BindTextMetrics, which adds one read-only double property.
        host.Register(
            StringDecoder2.GetString(1580454709),
            DelegateCache.ImageDataBinderRoot ?? (DelegateCache.ImageDataBinderRoot = new System.Action<NodeDefinition.Builder2>(DelegateCache.Instance.BindTextMetrics)));

        // IPathTarget node. The delegate is stored in CanvasSetupBinder and points at BindPath.
        // BindPath adds three constructor forms and the path-building functions, and those
        // functions reuse the names and rules of the matching canvas functions.
        host.Register(
            StringDecoder2.GetString(1580454855),
            DelegateCache.CanvasSetupBinder ?? (DelegateCache.CanvasSetupBinder = new System.Action<NodeDefinition.Builder2>(DelegateCache.Instance.BindPath)));
    }

    /// <summary>
    /// Holds one static field per delegate the binder hands out, plus the instance methods those
    /// delegates target. Each field starts null and is set the first time its `??` expression is
    /// evaluated. Nothing in this file sets a field back to null, so from then on the stored
    /// delegate is returned. The fields are static and therefore shared by every CanvasStateBinder.
    /// The methods read no instance fields, only the static fields and Instance, so the single
    /// Instance object is enough to bind them all.
    /// </summary>
    [System.Serializable]
    private sealed class DelegateCache
    {
        /// <summary>
        /// Colour-stop handler for the gradient node. DrawPathStep assigns it with `??=`, which has
        /// the same effect as the `?? (x = ...)` form used elsewhere: assign only while null, then
        /// return the stored value.
        /// </summary>
        public static System.Action<GradientAdapter, double, string> PathPointHandler;

        /// <summary>
        /// Callback added to the gradient node by BindPathHandler; it points at DrawPathStep.
        /// </summary>
        public static System.Action<FunctionBinding.Builder2> DrawPathHandler;

        public static System.Action<NodeDefinition.Builder2> GradientSetupHandler;

        /// <summary>
        /// Pattern transform handler, pointing at SetPatternTransform. Its SvgMatrix parameter is
        /// fed by the single rule typed PropertyKeys.PropertyKey74 in BindPattern.
        /// </summary>
        public static System.Action<PatternAdapter, SvgMatrix> ContextInvokeHandler;

        public static System.Action<FunctionBinding.Builder2> ContextInvokeBinder;

        public static System.Action<NodeDefinition.Builder2> SetupStateBinder;

        /// <summary>
        /// Getter for the read-only canvas property. DefineCanvas passes it to WithGetter with no
        /// setter, so the property has no write path.
        /// </summary>
        public static System.Func<CanvasContext2D, CanvasElement2> CanvasGetter;

        /// <summary>
        /// Callback that defines the canvas property. It is the first AddNrqItem in the canvas
        /// chain and points at DefineCanvas.
        /// </summary>
        public static System.Action<PropertyDefinition.Builder2> CanvasPropertyBinder;

        /// <summary>
        /// Global-alpha getter and setter are defined by an inline lambda in Accept and not by a
        /// Define method. They still pass through the instance methods GetGlobalAlpha and
        /// SetGlobalAlpha.
        /// </summary>
        public static System.Func<CanvasContext2D, double> GlobalAlphaGetter;

        public static System.Action<CanvasContext2D, double> GlobalAlphaSetter;

        public static System.Action<PropertyDefinition.Builder2> GlobalAlphaBinder;

        public static System.Func<CanvasContext2D, string> GlobalCompositeOperationGetter;

        public static System.Action<CanvasContext2D, string> GlobalCompositeOperationSetter;

        public static System.Action<PropertyDefinition.Builder2> GlobalCompositeOperationBinder;

        /// <summary>
        /// Stroke and fill style accessors are typed object and declared with ObjectColumn rather
        /// than a string column. Whatever value arrives is therefore passed to context.StrokeStyle
        /// or context.FillStyle without conversion here.
        /// </summary>
        public static System.Func<CanvasContext2D, object> StrokeStyleGetter;

        public static System.Action<CanvasContext2D, object> StrokeStyleSetter;

        public static System.Action<PropertyDefinition.Builder2> StrokeStyleBinder;

        public static System.Func<CanvasContext2D, object> FillStyleGetter;

        public static System.Action<CanvasContext2D, object> FillStyleSetter;

        public static System.Action<PropertyDefinition.Builder2> FillStyleBinder;

        public static System.Func<CanvasContext2D, bool> ImageSmoothingGetter;

        public static System.Action<CanvasContext2D, bool> ImageSmoothingSetter;

        public static System.Action<PropertyDefinition.Builder2> ImageSmoothingBinder;

        public static System.Func<CanvasContext2D, double> ShadowOffsetXGetter;

        public static System.Action<CanvasContext2D, double> ShadowOffsetXSetter;

        public static System.Action<PropertyDefinition.Builder2> ShadowOffsetXBinder;

        public static System.Func<CanvasContext2D, double> ShadowOffsetYGetter;

        public static System.Action<CanvasContext2D, double> ShadowOffsetYSetter;

        public static System.Action<PropertyDefinition.Builder2> ShadowOffsetYBinder;

        public static System.Func<CanvasContext2D, double> ShadowBlurGetter;

        public static System.Action<CanvasContext2D, double> ShadowBlurSetter;

        public static System.Action<PropertyDefinition.Builder2> ShadowBlurBinder;

        /// <summary>
        /// Shadow colour accessors carry strings (StringColumn), unlike the other shadow values,
        /// which are doubles.
        /// </summary>
        public static System.Func<CanvasContext2D, string> ShadowColorGetter;

        public static System.Action<CanvasContext2D, string> ShadowColorSetter;

        public static System.Action<PropertyDefinition.Builder2> ShadowColorBinder;

        public static System.Func<CanvasContext2D, double> LineWidthGetter;

        public static System.Action<CanvasContext2D, double> LineWidthSetter;

        public static System.Action<PropertyDefinition.Builder2> LineWidthBinder;

        public static System.Func<CanvasContext2D, string> LineCapGetter;

        public static System.Action<CanvasContext2D, string> LineCapSetter;

        public static System.Action<PropertyDefinition.Builder2> LineCapBinder;

        public static System.Func<CanvasContext2D, string> LineJoinGetter;

        public static System.Action<CanvasContext2D, string> LineJoinSetter;

        public static System.Action<PropertyDefinition.Builder2> LineJoinBinder;

        public static System.Func<CanvasContext2D, double> MiterLimitGetter;

        public static System.Action<CanvasContext2D, double> MiterLimitSetter;

        public static System.Action<PropertyDefinition.Builder2> MiterLimitBinder;

        public static System.Func<CanvasContext2D, double> LineDashOffsetGetter;

        public static System.Action<CanvasContext2D, double> LineDashOffsetSetter;

        public static System.Action<PropertyDefinition.Builder2> LineDashOffsetBinder;

        public static System.Func<CanvasContext2D, string> FontGetter;

        public static System.Action<CanvasContext2D, string> FontSetter;

        public static System.Action<PropertyDefinition.Builder2> FontBinder;

        public static System.Func<CanvasContext2D, string> TextAlignGetter;

        public static System.Action<CanvasContext2D, string> TextAlignSetter;

        public static System.Action<PropertyDefinition.Builder2> TextAlignBinder;

        public static System.Func<CanvasContext2D, string> TextBaselineGetter;

        public static System.Action<CanvasContext2D, string> TextBaselineSetter;

        public static System.Action<PropertyDefinition.Builder2> TextBaselineBinder;

        /// <summary>
        /// Handler of DefineFillWithString. It calls context.Fill with the single string argument.
        /// </summary>
        public static System.Action<CanvasContext2D, string> TextStringSetter;

        public static System.Action<FunctionBinding.Builder2> FillStringBinder;

        /// <summary>
        /// Handlers for the argument-less save and restore bindings, targeting InvokeSave and
        /// InvokeRestore.
        /// </summary>
        public static System.Action<CanvasContext2D> SaveAction;

        public static System.Action<FunctionBinding.Builder2> SaveActionBinder;

        public static System.Action<CanvasContext2D> RestoreAction;

        public static System.Action<FunctionBinding.Builder2> RestoreActionBinder;

        /// <summary>
        /// Two-double handler cached by DefineScale; it calls InvokeScale, which forwards to
        /// context.Scale. The callback that installs it is stored in MoveToBinder.
        /// </summary>
        public static System.Action<CanvasContext2D, double, double> ScaleAction;

        public static System.Action<FunctionBinding.Builder2> MoveToBinder;

        public static System.Action<CanvasContext2D, double> RotateAction;

        public static System.Action<FunctionBinding.Builder2> RotateBinder;

        public static System.Action<CanvasContext2D, double, double> TranslateAction;

        public static System.Action<FunctionBinding.Builder2> TranslateActionBinder;

        /// <summary>
        /// Six-double handler built inside DefineTransform as an anonymous delegate that calls
        /// context.Transform. SetTransformAction below has the same signature but calls
        /// context.SetTransform.
        /// </summary>
        public static System.Action<CanvasContext2D, double, double, double, double, double, double> TransformAction;

        public static System.Action<FunctionBinding.Builder2> TransformBinder;

        /// <summary>
        /// Handler of the inline six-argument binding in Accept; it points at InvokeSetTransform.
        /// That binding's decoded name is also the name of the pattern transform function in
        /// BindPattern, but the two are on different node types.
        /// </summary>
        public static System.Action<CanvasContext2D, double, double, double, double, double, double> SetTransformAction;

        /// <summary>
        /// Set by DefineResetTransform; it calls InvokeResetTransform. The callback that installs
        /// it is stored in FillCallBinder.
        /// </summary>
        public static System.Action<CanvasContext2D> FillCall;

        public static System.Action<FunctionBinding.Builder2> FillCallBinder;

        /// <summary>
        /// Handler of the inline linear-gradient binding in Accept, returning IGradientBuilder.
        /// Both gradient bindings declare that result with WithOption(Bindings.GradientBinding).
        /// The radial handler is MeasureExtendedCall.
        /// </summary>
        public static System.Func<CanvasContext2D, double, double, double, double, IGradientBuilder> MeasureCall;

        public static System.Func<CanvasContext2D, double, double, double, double, double, double, IGradientBuilder> MeasureExtendedCall;

        public static System.Action<FunctionBinding.Builder2> MeasureExtendedBinder;

        /// <summary>
        /// Handler of the inline pattern binding that takes an HtmlImageElement.
        /// DrawTextWithBoxCall is the CanvasElement2 counterpart. Both return ICanvasTransform and
        /// declare it with Bindings.SizeBinding.
        /// </summary>
        public static System.Func<CanvasContext2D, HtmlImageElement, string, ICanvasTransform> DrawTextCall;

        public static System.Func<CanvasContext2D, CanvasElement2, string, ICanvasTransform> DrawTextWithBoxCall;

        public static System.Action<FunctionBinding.Builder2> DrawTextWithBoxBinder;

        /// <summary>
        /// Rectangle handlers for clear, fill and stroke. Each takes x, y, width and height in that
        /// order, and all three use the same four rule names.
        /// </summary>
        public static System.Action<CanvasContext2D, double, double, double, double> ClearRectCall;

        public static System.Action<FunctionBinding.Builder2> ClearRectBinder;

        public static System.Action<CanvasContext2D, double, double, double, double> FillRectCall;

        public static System.Action<FunctionBinding.Builder2> FillRectBinder;

        public static System.Action<CanvasContext2D, double, double, double, double> StrokeRectCall;

        public static System.Action<FunctionBinding.Builder2> StrokeRectBinder;

        /// <summary>
        /// Handlers of the two inline no-argument bindings near the middle of the canvas chain.
        /// SaveCall calls context.Stroke() and RestoreCall calls context.Fill().
        /// </summary>
        public static System.Action<CanvasContext2D> SaveCall;

        public static System.Action<CanvasContext2D> RestoreCall;

        /// <summary>
        /// Set by DefineFillWithRule; it points at InvokeFillWithRule, that is,
        /// context.Fill(FillRule).
        /// </summary>
        public static System.Action<CanvasContext2D, FillRule> ClipCall;

        public static System.Action<FunctionBinding.Builder2> ClipBinder;

        /// <summary>
        /// Set by DefineFillPath (context.Fill(path)). StrokePathCall below is set by
        /// DefineFillPathWithRule (context.Fill(path, rule)).
        /// </summary>
        public static System.Action<CanvasContext2D, IPathTarget> FillPathCall;

        public static System.Action<FunctionBinding.Builder2> FillPathBinder;

        public static System.Action<CanvasContext2D, IPathTarget, FillRule> StrokePathCall;

        public static System.Action<FunctionBinding.Builder2> StrokePathBinder;

        /// <summary>
        /// Set by DefineClip; it calls InvokeClip, the argument-less context.Clip().
        /// </summary>
        public static System.Action<CanvasContext2D> ResetTransformCall;

        public static System.Action<FunctionBinding.Builder2> ResetTransformBinder;

        /// <summary>
        /// Handler of the inline binding in Accept that takes one path argument; it calls
        /// InvokeClipPath.
        /// </summary>
        public static System.Action<CanvasContext2D, IPathTarget> FillPathWithRuleCall;

        /// <summary>
        /// Handler of the inline binding in Accept whose one rule is typed
        /// MessageSchema.SchemaSlot028 and whose value arrives as Element6. It passes that value to
        /// context.SetFilter.
        /// </summary>
        public static System.Action<CanvasContext2D, Element6> ImageDataPutCall;

        /// <summary>
        /// Set by DefineClipWithRule and calls context.ClipWithRule() with no arguments.
        /// StrokePathWithRuleCall is the FillRule-only form, and ClipWithRuleCall is the
        /// path-plus-FillRule form.
        /// </summary>
        public static System.Action<CanvasContext2D> ResetCall;

        public static System.Action<FunctionBinding.Builder2> ResetBinder;

        public static System.Action<CanvasContext2D, FillRule> StrokePathWithRuleCall;

        public static System.Action<FunctionBinding.Builder2> StrokePathWithRuleBinder;

        public static System.Action<CanvasContext2D, IPathTarget, FillRule> ClipWithRuleCall;

        /// <summary>
        /// Four handlers share one decoded function name, and each returns bool through
        /// WithOption(MessageSchema.BoolColumn). They cover (x, y), (x, y, rule), (path, x, y) and
        /// (path, x, y, rule). The first and last are built inline in Accept; the middle two come
        /// from Define methods.
        /// </summary>
        public static System.Func<CanvasContext2D, double, double, bool> IsPointInPathTest;

        public static System.Func<CanvasContext2D, double, double, FillRule, bool> IsPointInPathWithRuleTest;

        public static System.Action<FunctionBinding.Builder2> IsPointInPathTestBinder;

        public static System.Func<CanvasContext2D, IPathTarget, double, double, bool> IsPointInPathPathTest;

        public static System.Action<FunctionBinding.Builder2> IsPointInPathPathBinder;

        public static System.Func<CanvasContext2D, IPathTarget, double, double, FillRule, bool> IsPointInPathPathRuleTest;

        /// <summary>
        /// Handler for the point-in-stroke test. It takes only x and y and has no path or FillRule
        /// form in this file.
        /// </summary>
        public static System.Func<CanvasContext2D, double, double, bool> IsPointInStrokeTest;

        public static System.Action<FunctionBinding.Builder2> IsPointInStrokeBinder;

        /// <summary>
        /// Fill-text handler without a width limit. FillTextWithWidthCall adds a fourth argument
        /// typed object, which InvokeFillTextWithWidth converts before use.
        /// </summary>
        public static System.Action<CanvasContext2D, string, double, double> FillTextCall;

        public static System.Action<FunctionBinding.Builder2> FillTextBinder;

        public static System.Action<CanvasContext2D, string, double, double, object> FillTextWithWidthCall;

        public static System.Action<CanvasContext2D, string, double, double> StrokeTextCall;

        public static System.Action<FunctionBinding.Builder2> StrokeTextBinder;

        /// <summary>
        /// Stroke-text handler with a double? width. DefineStrokeTextWithWidth declares that
        /// argument with Bindings.NullableValueBinding, so no conversion step is needed here,
        /// unlike the fill counterpart.
        /// </summary>
        public static System.Action<CanvasContext2D, string, double, double, System.Nullable<double>> StrokeTextWithWidthCall;

        public static System.Action<FunctionBinding.Builder2> StrokeTextWithWidthBinder;

        /// <summary>
        /// Text-measuring handler returning TextMetricsBase, declared through
        /// WithOption(Bindings.OrderBinding).
        /// </summary>
        public static System.Func<CanvasContext2D, string, TextMetricsBase> MeasureTextFunc;

        public static System.Action<FunctionBinding.Builder2> MeasureTextBinder;

        /// <summary>
        /// Six drawing handlers share one decoded name. They pair HtmlImageElement or
        /// CanvasElement2 with three argument shapes: a point (2 doubles), a scaled rectangle (4)
        /// and a source-to-destination slice (8). Image forms declare the element with
        /// SharedKeys.ImageElementKey, and canvas forms with SharedKeys.CanvasElementKey.
        /// </summary>
        public static System.Action<CanvasContext2D, HtmlImageElement, double, double> DrawImageCall;

        public static System.Action<FunctionBinding.Builder2> DrawImageBinder;

        public static System.Action<CanvasContext2D, CanvasElement2, double, double> DrawImageElementCall;

        public static System.Action<FunctionBinding.Builder2> DrawImageElementBinder;

        public static System.Action<CanvasContext2D, HtmlImageElement, double, double, double, double> DrawImageRectCall;

        public static System.Action<FunctionBinding.Builder2> DrawImageRectBinder;

        public static System.Action<CanvasContext2D, CanvasElement2, double, double, double, double> DrawImageElementRectCall;

        public static System.Action<FunctionBinding.Builder2> DrawImageElementRectBinder;

        public static System.Action<CanvasContext2D, HtmlImageElement, double, double, double, double, double, double, double, double> DrawImageSliceCall;

        public static System.Action<FunctionBinding.Builder2> DrawImageSliceBinder;

        public static System.Action<CanvasContext2D, CanvasElement2, double, double, double, double, double, double, double, double> DrawImageElementSliceCall;

        public static System.Action<FunctionBinding.Builder2> DrawImageElementSliceBinder;

        /// <summary>
        /// Handler of the inline binding in Accept with one string rule. It points at
        /// InvokeResetDash, which forwards the string to context.ResetDash.
        /// </summary>
        public static System.Action<CanvasContext2D, string> SetFilterCall;

        /// <summary>
        /// Set by DefineClosePath and calls context.ClosePath() through an anonymous delegate.
        /// </summary>
        public static System.Action<CanvasContext2D> ResetClipCall;

        public static System.Action<FunctionBinding.Builder2> ResetClipBinder;

        /// <summary>
        /// Image-data handlers. CreateImageDataFunc takes width and height, GetImageDataFunc builds
        /// from an existing IImageData, and GetImageDataRectFunc reads a rectangle. All three
        /// return IImageData and declare it through Bindings.FlagBinding.
        /// </summary>
        public static System.Func<CanvasContext2D, double, double, IImageData> CreateImageDataFunc;

        public static System.Action<FunctionBinding.Builder2> CreateImageDataBinder;

        public static System.Func<CanvasContext2D, IImageData, IImageData> GetImageDataFunc;

        public static System.Func<CanvasContext2D, double, double, double, double, IImageData> GetImageDataRectFunc;

        /// <summary>
        /// Put-image-data handlers. The short form takes the data plus x and y; the dirty form adds
        /// four doubles for the sub-rectangle.
        /// </summary>
        public static System.Action<CanvasContext2D, IImageData, double, double> PutImageDataCall;

        public static System.Action<FunctionBinding.Builder2> PutImageDataBinder;

        public static System.Action<CanvasContext2D, IImageData, double, double, double, double, double, double> PutImageDataDirtyCall;

        public static System.Action<FunctionBinding.Builder2> PutImageDataDirtyBinder;

        /// <summary>
        /// Line-dash handlers. The setter takes a double[] declared with
        /// Bindings.DoubleArrayBinding, and the getter returns one through the same binding in
        /// WithOption.
        /// </summary>
        public static System.Action<CanvasContext2D, double[]> SetLineDashCall;

        public static System.Action<FunctionBinding.Builder2> SetLineDashBinder;

        public static System.Func<CanvasContext2D, double[]> GetLineDashFunc;

        public static System.Action<FunctionBinding.Builder2> GetLineDashBinder;

        /// <summary>
        /// Set by DefineCloseSubpath; it calls context.CloseSubpath().
        /// </summary>
        public static System.Action<CanvasContext2D> ResetTransformStateCall;

        public static System.Action<FunctionBinding.Builder2> ResetTransformStateBinder;

        /// <summary>
        /// TranslateCall is set by DefineMoveTo and calls InvokeMoveTo. ScaleCall is set by
        /// DefineLineTo and calls context.LineTo. Both take (x, y).
        /// </summary>
        public static System.Action<CanvasContext2D, double, double> TranslateCall;

        public static System.Action<FunctionBinding.Builder2> TranslateBinder;

        public static System.Action<CanvasContext2D, double, double> ScaleCall;

        public static System.Action<FunctionBinding.Builder2> ScaleBinder;

        /// <summary>
        /// Curve and shape handlers on the context. SetTransformQuadCall holds the quadratic curve,
        /// SetTransformSixCall the Bézier curve, ArcToCall the arc-to, QuadraticCurveCall the
        /// rectangle, BezierCurveCall and EllipseCall the two arc forms, and the two Extended
        /// fields the two ellipse forms.
        /// </summary>
        public static System.Action<CanvasContext2D, double, double, double, double> SetTransformQuadCall;

        public static System.Action<FunctionBinding.Builder2> SetTransformQuadBinder;

        public static System.Action<CanvasContext2D, double, double, double, double, double, double> SetTransformSixCall;

        public static System.Action<FunctionBinding.Builder2> SetTransformSixBinder;

        public static System.Action<CanvasContext2D, double, double, double, double, double> ArcToCall;

        public static System.Action<FunctionBinding.Builder2> ArcToBinder;

        public static System.Action<CanvasContext2D, double, double, double, double> QuadraticCurveCall;

        public static System.Action<FunctionBinding.Builder2> QuadraticCurveBinder;

        public static System.Action<CanvasContext2D, double, double, double, double, double> BezierCurveCall;

        public static System.Action<FunctionBinding.Builder2> BezierCurveBinder;

        public static System.Action<CanvasContext2D, double, double, double, double, double, bool> EllipseCall;

        public static System.Action<FunctionBinding.Builder2> EllipseBinder;

        public static System.Action<CanvasContext2D, double, double, double, double, double, double, double> BezierCurveExtendedCall;

        public static System.Action<FunctionBinding.Builder2> BezierCurveExtendedBinder;

        public static System.Action<CanvasContext2D, double, double, double, double, double, double, double, bool> EllipseExtendedCall;

        public static System.Action<FunctionBinding.Builder2> EllipseExtendedBinder;

        /// <summary>
        /// Cached canvas-node callback, holding the long builder chain from Accept.
        /// </summary>
        public static System.Action<NodeDefinition.Builder2> CanvasSetupHandler;

        /// <summary>
        /// Getters for the RasterImage2 width and height, both returning ulong. They are attached
        /// with WithGetter only, so neither property can be written.
        /// </summary>
        public static System.Func<RasterImage2, ulong> GetWidthFunc;

        public static System.Action<PropertyDefinition.Builder2> SizeStateStep;

        public static System.Func<RasterImage2, ulong> GetHeightFunc;

        public static System.Action<PropertyDefinition.Builder2> SizeHeightStep;

        /// <summary>
        /// Getter for the RasterImage2 pixel buffer, returning its Uint8ClampedArray. It is
        /// declared with MessageSchema.SchemaSlot096.
        /// </summary>
        public static System.Func<RasterImage2, Uint8ClampedArray> GetDataFunc;

        public static System.Action<PropertyDefinition.Builder2> DataStep;

        /// <summary>
        /// Getter for the single WidthProvider property, returning a double.
        /// </summary>
        public static System.Func<WidthProvider, double> GetTextWidthFunc;

        public static System.Action<PropertyDefinition.Builder2> TextMetricsStep;

        public static System.Action<NodeDefinition.Builder2> ImageDataBinderRoot;

        /// <summary>
        /// Parameterless path factory used by DefinePathConstructor; each call returns a new
        /// IPathTarget.
        /// </summary>
        public static System.Func<IPathTarget> NewPathFunc;

        /// <summary>
        /// Constructor callbacks for the path node, added through AddKiqItem
        /// (Action&lt;DelegateBinder.Builder2&gt;). They cover the parameterless form, a copy from
        /// another path, and creation from a string.
        /// </summary>
        public static System.Action<DelegateBinder.Builder2> PathBuilderHandler;

        public static System.Func<IPathTarget, IPathTarget> ClonePathFunc;

        public static System.Action<DelegateBinder.Builder2> PathCloneStep;

        public static System.Func<string, IPathTarget> CreatePathFromStringFunc;

        public static System.Action<DelegateBinder.Builder2> PathFromStringStep;

        /// <summary>
        /// Add-path handlers. The plain form merges another path; the matrix form also passes an
        /// SvgMatrix declared with PropertyKeys.PropertyKey74.
        /// </summary>
        public static System.Action<IPathTarget, IPathTarget> AddPathCall;

        public static System.Action<FunctionBinding.Builder2> AddPathBinder;

        public static System.Action<IPathTarget, IPathTarget, SvgMatrix> AddPathWithMatrixCall;

        public static System.Action<FunctionBinding.Builder2> AddPathWithMatrixBinder;

        /// <summary>
        /// Close handler for the path node, calling IPathTarget.CloseSubpath. Its outer binding
        /// Action is built inline and is not cached.
        /// </summary>
        public static System.Action<IPathTarget> PathCloseCall;

        /// <summary>
        /// Path-node handlers take IPathTarget as the receiver in place of CanvasContext2D.
        /// Otherwise they mirror the context's move, line, curve, rectangle, arc and ellipse
        /// bindings, with the same decoded names and rules.
        /// </summary>
        public static System.Action<IPathTarget, double, double> PathMoveToCall;

        public static System.Action<FunctionBinding.Builder2> PathMoveBinder;

        public static System.Action<IPathTarget, double, double> PathLineToCall;

        public static System.Action<FunctionBinding.Builder2> PathMoveToBinder;

        public static System.Action<IPathTarget, double, double, double, double> PathQuadraticCall;

        public static System.Action<FunctionBinding.Builder2> PathArcBinder;

        public static System.Action<IPathTarget, double, double, double, double, double, double> PathBezierCall;

        public static System.Action<FunctionBinding.Builder2> PathBezierBinder;

        public static System.Action<IPathTarget, double, double, double, double, double> PathRectCall;

        public static System.Action<FunctionBinding.Builder2> PathRectBinder;

        public static System.Action<IPathTarget, double, double, double, double> PathRectHandler;

        public static System.Action<FunctionBinding.Builder2> PathRectHandlerBinder;

        public static System.Action<IPathTarget, double, double, double, double, double> PathArcToCall;

        public static System.Action<FunctionBinding.Builder2> PathArcToBinder;

        public static System.Action<IPathTarget, double, double, double, double, double, bool> PathEllipseExtendedCall;

        public static System.Action<FunctionBinding.Builder2> PathEllipseExtendedBinder;

        public static System.Action<IPathTarget, double, double, double, double, double, double, double> PathEllipseCall;

        public static System.Action<FunctionBinding.Builder2> PathEllipseBinder;

        public static System.Action<IPathTarget, double, double, double, double, double, double, double, bool> PathEllipseFullCall;

        public static System.Action<FunctionBinding.Builder2> PathEllipseFullBinder;

        /// <summary>
        /// Cached path-node callback pointing at BindPath; Accept passes it in the last Register
        /// call.
        /// </summary>
        public static System.Action<NodeDefinition.Builder2> CanvasSetupBinder;
        /// <summary>
        /// The one object whose instance methods every cached delegate targets. Nothing else in the
        /// file creates a DelegateCache.
        /// </summary>
        public static readonly CanvasStateBinder.DelegateCache Instance = new CanvasStateBinder.DelegateCache();

        /// <summary>
        /// Configures the gradient node by wrapping GradientAdapter and adding the colour-stop
        /// function from DrawPathStep. No properties are added, so the node exposes only that one
        /// function.
        /// </summary>
        internal void BindPathHandler(NodeDefinition.Builder2 a)
        {
            a.SetType<GradientAdapter>(10).AddJgzItem(DrawPathHandler ?? (DrawPathHandler = new System.Action<FunctionBinding.Builder2>(Instance.DrawPathStep)));
        }

        /// <summary>
        /// Declares two arguments, a double then a string, which line up with the offset and color
        /// parameters after the GradientAdapter receiver. With arguments (0.5, a colour string),
        /// the handler calls gradient.AddColorStop(0.5, that string).
        /// </summary>
        internal void DrawPathStep(FunctionBinding.Builder2 a)
        {
            FunctionBinding.Builder2 function = a.WithName(StringDecoder2.GetString(1580455374)).AddRule(StringDecoder2.GetString(1580448165), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580696711), MessageSchema.StringColumn, false);
            // `??=` assigns only while PathPointHandler is null, so every later call passes the
            // same delegate to WithHandler.
            System.Action<GradientAdapter, double, string> handler =
                PathPointHandler ??= new System.Action<GradientAdapter, double, string>(delegate (GradientAdapter gradient, double offset, string color)
                {
                    // The offset and colour go through unchanged; this code does no range check or
                    // parsing of its own.
                    gradient.AddColorStop(offset, color);
                });
            function.WithHandler(handler);
        }

        /// <summary>
        /// Wraps PatternAdapter with one function taking a single SvgMatrix argument. The decoded
        /// function name is the one also used by the inline setTransform binding on the canvas
        /// node. The rule name is the one DefineTransform uses as its function name.
        /// </summary>
        internal void BindPattern(NodeDefinition.Builder2 a)
        {
            a.SetType<PatternAdapter>(10).AddJgzItem(
                ContextInvokeBinder ?? (ContextInvokeBinder = new System.Action<FunctionBinding.Builder2>(delegate (FunctionBinding.Builder2 function) { function.WithName(StringDecoder2.GetString(1580455387)).AddRule(StringDecoder2.GetString(1580706934), PropertyKeys.PropertyKey74, false).WithHandler(ContextInvokeHandler ?? (ContextInvokeHandler = new System.Action<PatternAdapter, SvgMatrix>(Instance.SetPatternTransform))); }))
            );
        }

        /// <summary>
        /// Forwards the matrix to PatternAdapter.SetTransform with no change.
        /// </summary>
        internal void SetPatternTransform(PatternAdapter pattern, SvgMatrix matrix) => pattern.SetTransform(matrix);

        /// <summary>
        /// Read-only property exposing the owning canvas element, typed with
        /// SharedKeys.CanvasElementKey. That same key types the element argument of the
        /// canvas-based pattern and drawImage bindings.
        /// </summary>
        internal void DefineCanvas(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455396)).WithValueDatum(SharedKeys.CanvasElementKey).WithGetter(
                CanvasGetter ?? (CanvasGetter = new System.Func<CanvasContext2D, CanvasElement2>(Instance.GetCanvas))
            );
        }

        internal CanvasElement2 GetCanvas(CanvasContext2D context) => context.Canvas;

        /// <summary>
        /// Plain accessors for global alpha and composite operation. The setters assign the
        /// incoming value directly, so any clamping or rejection of values is left to
        /// CanvasContext2D.
        /// </summary>
        internal double GetGlobalAlpha(CanvasContext2D context) => context.GlobalAlpha;

        internal void SetGlobalAlpha(CanvasContext2D context, double alpha) => context.GlobalAlpha = alpha;

        internal string GetGlobalCompositeOperation(CanvasContext2D context) => context.GlobalCompositeOperation;

        internal void SetGlobalCompositeOperation(CanvasContext2D context, string composite) => context.GlobalCompositeOperation = composite;

        /// <summary>
        /// Read-write object property. The getter and setter are each cached on the first call and
        /// reused when the host invokes this callback again.
        /// </summary>
        internal void DefineStrokeStyle(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455338)).WithValueDatum(MessageSchema.ObjectColumn).WithAccessors(
                StrokeStyleGetter ?? (StrokeStyleGetter = new System.Func<CanvasContext2D, object>(Instance.GetStrokeStyle)),
                StrokeStyleSetter ?? (StrokeStyleSetter = new System.Action<CanvasContext2D, object>(Instance.SetStrokeStyle))
            );
        }

        internal object GetStrokeStyle(CanvasContext2D context) => context.StrokeStyle;

        internal void SetStrokeStyle(CanvasContext2D context, object style) => context.StrokeStyle = style;

        /// <summary>
        /// Same shape as DefineStrokeStyle, but bound to FillStyle under its own decoded name.
        /// </summary>
        internal void DefineFillStyle(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455348)).WithValueDatum(MessageSchema.ObjectColumn).WithAccessors(
                FillStyleGetter ?? (FillStyleGetter = new System.Func<CanvasContext2D, object>(Instance.GetFillStyle)),
                FillStyleSetter ?? (FillStyleSetter = new System.Action<CanvasContext2D, object>(Instance.SetFillStyle))
            );
        }

        internal object GetFillStyle(CanvasContext2D context) => context.FillStyle;

        internal void SetFillStyle(CanvasContext2D context, object style) => context.FillStyle = style;

        /// <summary>
        /// Accessors for the boolean image-smoothing flag, declared in Accept with
        /// MessageSchema.BoolColumn.
        /// </summary>
        internal bool GetImageSmoothing(CanvasContext2D context) => context.ImageSmoothingEnabled;

        internal void SetImageSmoothing(CanvasContext2D context, bool enabled) => context.ImageSmoothingEnabled = enabled;

        /// <summary>
        /// Accessors for the shadow offsets. X and Y are separate properties, each a double.
        /// </summary>
        internal double GetShadowOffsetX(CanvasContext2D context) => context.ShadowOffsetX;

        internal void SetShadowOffsetX(CanvasContext2D context, double x) => context.ShadowOffsetX = x;

        internal double GetShadowOffsetY(CanvasContext2D context) => context.ShadowOffsetY;

        internal void SetShadowOffsetY(CanvasContext2D context, double y) => context.ShadowOffsetY = y;

        /// <summary>
        /// Read-write double property. The name and its accessors are set together, and
        /// WithAccessors takes the getter first and the setter second, matching the other
        /// properties.
        /// </summary>
        internal void DefineShadowBlur(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454912)).WithValueDatum(MessageSchema.DoubleColumn).WithAccessors(
                ShadowBlurGetter ?? (ShadowBlurGetter = new System.Func<CanvasContext2D, double>(Instance.GetShadowBlur)),
                ShadowBlurSetter ?? (ShadowBlurSetter = new System.Action<CanvasContext2D, double>(Instance.SetShadowBlur))
            );
        }

        internal double GetShadowBlur(CanvasContext2D context) => context.ShadowBlur;

        internal void SetShadowBlur(CanvasContext2D context, double x) => context.ShadowBlur = x;

        /// <summary>
        /// Read-write string property for the shadow colour. No parsing happens here; the string is
        /// stored as given.
        /// </summary>
        internal void DefineShadowColor(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454931)).WithValueDatum(MessageSchema.StringColumn).WithAccessors(
                ShadowColorGetter ?? (ShadowColorGetter = new System.Func<CanvasContext2D, string>(Instance.GetShadowColor)),
                ShadowColorSetter ?? (ShadowColorSetter = new System.Action<CanvasContext2D, string>(Instance.SetShadowColor))
            );
        }

        internal string GetShadowColor(CanvasContext2D context) => context.ShadowColor;

        internal void SetShadowColor(CanvasContext2D context, string color) => context.ShadowColor = color;

        /// <summary>
        /// Read-write double property for the line width, going through GetLineWidth and
        /// SetLineWidth.
        /// </summary>
        internal void DefineLineWidth(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454973)).WithValueDatum(MessageSchema.DoubleColumn).WithAccessors(
                LineWidthGetter ?? (LineWidthGetter = new System.Func<CanvasContext2D, double>(Instance.GetLineWidth)),
                LineWidthSetter ?? (LineWidthSetter = new System.Action<CanvasContext2D, double>(Instance.SetLineWidth))
            );
        }

        internal double GetLineWidth(CanvasContext2D context) => context.LineWidth;

        internal void SetLineWidth(CanvasContext2D context, double x) => context.LineWidth = x;

        /// <summary>
        /// Read-write string property for the line cap, going through GetLineCap and SetLineCap.
        /// </summary>
        internal void DefineLineCap(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455117)).WithValueDatum(MessageSchema.StringColumn).WithAccessors(
                LineCapGetter ?? (LineCapGetter = new System.Func<CanvasContext2D, string>(Instance.GetLineCap)),
                LineCapSetter ?? (LineCapSetter = new System.Action<CanvasContext2D, string>(Instance.SetLineCap))
            );
        }

        internal string GetLineCap(CanvasContext2D context) => context.LineCap;

        internal void SetLineCap(CanvasContext2D context, string cap) => context.LineCap = cap;

        /// <summary>
        /// The getter is an inline lambda reading context.LineJoin, while the setter goes through
        /// SetLineJoin. Both are cached like the method-based accessors.
        /// </summary>
        internal void DefineLineJoin(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455107)).WithValueDatum(MessageSchema.StringColumn).WithAccessors(
                LineJoinGetter ?? (LineJoinGetter = new System.Func<CanvasContext2D, string>(context => context.LineJoin)),
                LineJoinSetter ?? (LineJoinSetter = new System.Action<CanvasContext2D, string>(Instance.SetLineJoin))
            );
        }

        internal void SetLineJoin(CanvasContext2D context, string join) => context.LineJoin = join;

        /// <summary>
        /// Same split as DefineLineJoin: an inline getter for MiterLimit and a method-based setter.
        /// </summary>
        internal void DefineMiterLimit(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455120)).WithValueDatum(MessageSchema.DoubleColumn).WithAccessors(
                MiterLimitGetter ?? (MiterLimitGetter = new System.Func<CanvasContext2D, double>(context => context.MiterLimit)),
                MiterLimitSetter ?? (MiterLimitSetter = new System.Action<CanvasContext2D, double>(Instance.SetMiterLimit))
            );
        }

        internal void SetMiterLimit(CanvasContext2D context, double x) => context.MiterLimit = x;

        /// <summary>
        /// Read-write double for the dash offset. The dash pattern itself is set through
        /// DefineSetLineDash, not here.
        /// </summary>
        internal void DefineLineDashOffset(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455139)).WithValueDatum(MessageSchema.DoubleColumn).WithAccessors(
                LineDashOffsetGetter ?? (LineDashOffsetGetter = new System.Func<CanvasContext2D, double>(Instance.GetLineDashOffset)),
                LineDashOffsetSetter ?? (LineDashOffsetSetter = new System.Action<CanvasContext2D, double>(Instance.SetLineDashOffset))
            );
        }

        internal double GetLineDashOffset(CanvasContext2D context) => context.LineDashOffset;

        internal void SetLineDashOffset(CanvasContext2D context, double x) => context.LineDashOffset = x;

        /// <summary>
        /// Read-write string for the font. The getter is inline and the setter is SetFont.
        /// </summary>
        internal void DefineFont(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580697201)).WithValueDatum(MessageSchema.StringColumn).WithAccessors(
                FontGetter ?? (FontGetter = new System.Func<CanvasContext2D, string>(context => context.Font)),
                FontSetter ?? (FontSetter = new System.Action<CanvasContext2D, string>(Instance.SetFont))
            );
        }

        internal void SetFont(CanvasContext2D context, string font) => context.Font = font;

        /// <summary>
        /// Read-write string for the text alignment, going through GetTextAlign and SetTextAlign.
        /// </summary>
        internal void DefineTextAlign(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580439109)).WithValueDatum(MessageSchema.StringColumn).WithAccessors(
                TextAlignGetter ?? (TextAlignGetter = new System.Func<CanvasContext2D, string>(Instance.GetTextAlign)),
                TextAlignSetter ?? (TextAlignSetter = new System.Action<CanvasContext2D, string>(Instance.SetTextAlign))
            );
        }

        internal string GetTextAlign(CanvasContext2D context) => context.TextAlign;

        internal void SetTextAlign(CanvasContext2D context, string align) => context.TextAlign = align;

        /// <summary>
        /// Read-write string for the text baseline, with an inline getter and the SetTextBaseline
        /// setter.
        /// </summary>
        internal void DefineTextBaseline(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455054)).WithValueDatum(MessageSchema.StringColumn).WithAccessors(
                TextBaselineGetter ?? (TextBaselineGetter = new System.Func<CanvasContext2D, string>(context => context.TextBaseline)),
                TextBaselineSetter ?? (TextBaselineSetter = new System.Action<CanvasContext2D, string>(Instance.SetTextBaseline))
            );
        }

        internal void SetTextBaseline(CanvasContext2D context, string baseline) => context.TextBaseline = baseline;

        /// <summary>
        /// One of the five fill bindings. Its single rule is a string column, while
        /// DefineFillWithRule uses the same rule name typed as Bindings.KindBinding, so the two
        /// differ only in that type.
        /// </summary>
        internal void DefineFillWithString(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580674877)).AddRule(StringDecoder2.GetString(1580455067), MessageSchema.StringColumn, false).WithHandler(
                TextStringSetter ?? (TextStringSetter = new System.Action<CanvasContext2D, string>(delegate (CanvasContext2D context, string value) { context.Fill(value); }))
            );
        }

        /// <summary>
        /// Argument-less binding whose handler calls context.Save(). Balancing it with a restore is
        /// left to the caller; nothing here counts calls.
        /// </summary>
        internal void DefineSave(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455080)).WithHandler(
                SaveAction ?? (SaveAction = new System.Action<CanvasContext2D>(Instance.InvokeSave))
            );
        }

        internal void InvokeSave(CanvasContext2D context) => context.Save();

        /// <summary>
        /// Argument-less binding whose handler calls context.Restore().
        /// </summary>
        internal void DefineRestore(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455101)).WithHandler(
                RestoreAction ?? (RestoreAction = new System.Action<CanvasContext2D>(Instance.InvokeRestore))
            );
        }

        internal void InvokeRestore(CanvasContext2D context) => context.Restore();

        /// <summary>
        /// Two double rules feeding x and y; these rule names are reused by translate, moveTo,
        /// lineTo and others. With arguments (2, 3), the handler calls context.Scale(2, 3).
        /// </summary>
        internal void DefineScale(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455091)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                ScaleAction ?? (ScaleAction = new System.Action<CanvasContext2D, double, double>(Instance.InvokeScale))
            );
        }

        internal void InvokeScale(CanvasContext2D context, double x, double y) => context.Scale(x, y);

        /// <summary>
        /// One double rule feeding the angle, passed unchanged to context.Rotate.
        /// </summary>
        internal void DefineRotate(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455751)).AddRule(StringDecoder2.GetString(1580596740), MessageSchema.DoubleColumn, false).WithHandler(
                RotateAction ?? (RotateAction = new System.Action<CanvasContext2D, double>(Instance.InvokeRotate))
            );
        }

        internal void InvokeRotate(CanvasContext2D context, double angle) => context.Rotate(angle);

        /// <summary>
        /// Same two rules as DefineScale. With arguments (10, -5), the handler calls
        /// context.Translate(10, -5).
        /// </summary>
        internal void DefineTranslate(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455770)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                TranslateAction ?? (TranslateAction = new System.Action<CanvasContext2D, double, double>(Instance.InvokeTranslate))
            );
        }

        internal void InvokeTranslate(CanvasContext2D context, double x, double y) => context.Translate(x, y);

        /// <summary>
        /// Six double rules in handler order: m11, m12, m21, m22, dx, dy. The inline setTransform
        /// binding in Accept uses the same six rule names. This handler is an anonymous delegate,
        /// where setTransform's is InvokeSetTransform.
        /// </summary>
        internal void DefineTransform(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580706934)).AddRule(StringDecoder2.GetString(1580565531), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580711592), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580665465), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580565523), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580565547), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580565539), MessageSchema.DoubleColumn, false).WithHandler(
                TransformAction ?? (TransformAction = new System.Action<CanvasContext2D, double, double, double, double, double, double>(delegate (CanvasContext2D context, double m11, double m12, double m21, double m22, double dx, double dy) { context.Transform(m11, m12, m21, m22, dx, dy); }))
            );
        }

        /// <summary>
        /// Target of the inline setTransform binding. The arguments are passed in the order
        /// received, with no reordering.
        /// </summary>
        internal void InvokeSetTransform(CanvasContext2D context, double m11, double m12, double m21, double m22, double dx, double dy) => context.SetTransform(m11, m12, m21, m22, dx, dy);

        /// <summary>
        /// Argument-less binding calling InvokeResetTransform through the FillCall field.
        /// </summary>
        internal void DefineResetTransform(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455786)).WithHandler(
                FillCall ?? (FillCall = new System.Action<CanvasContext2D>(Instance.InvokeResetTransform))
            );
        }

        internal void InvokeResetTransform(CanvasContext2D context) => context.ResetTransform();

        /// <summary>
        /// Target of the inline linear-gradient binding. The four rules there feed x0, y0, x1 and
        /// y1 in order, and the result is returned as IGradientBuilder.
        /// </summary>
        internal IGradientBuilder InvokeCreateLinearGradient(CanvasContext2D context, double x0, double y0, double x1, double y1) => context.CreateLinearGradient(x0, y0, x1, y1);

        /// <summary>
        /// Six rules: the first two match the linear form's first pair, a radius follows, then the
        /// linear form's second pair, then another radius. So (0, 0, 5, 10, 10, 20) reaches
        /// CreateRadialGradient as x0=0, y0=0, r0=5, x1=10, y1=10, r1=20.
        /// </summary>
        internal void DefineCreateRadialGradient(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455734)).WithOption(Bindings.GradientBinding).AddRule(StringDecoder2.GetString(1580455706), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455725), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455899), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455716), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455743), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455890), MessageSchema.DoubleColumn, false).WithHandler(
                MeasureExtendedCall ?? (MeasureExtendedCall = new System.Func<CanvasContext2D, double, double, double, double, double, double, IGradientBuilder>(Instance.InvokeCreateRadialGradient))
            );
        }

        internal IGradientBuilder InvokeCreateRadialGradient(CanvasContext2D context, double x0, double y0, double r0, double x1, double y1, double r1) => context.CreateRadialGradient(x0, y0, r0, x1, y1, r1);

        /// <summary>
        /// Target of the inline pattern binding for an HtmlImageElement; the repetition string is
        /// passed through as given.
        /// </summary>
        internal ICanvasTransform InvokeCreateImagePattern(CanvasContext2D context, HtmlImageElement image, string repetition) => context.CreatePattern(image, repetition);

        /// <summary>
        /// Same name, option and rule names as the image-pattern binding. Only the element rule's
        /// type differs, SharedKeys.CanvasElementKey instead of ImageElementKey.
        /// </summary>
        internal void DefineCreateCanvasPattern(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455909)).WithOption(Bindings.SizeBinding).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.CanvasElementKey, false).AddRule(StringDecoder2.GetString(1580455921), MessageSchema.StringColumn, false).WithHandler(
                DrawTextWithBoxCall ?? (DrawTextWithBoxCall = new System.Func<CanvasContext2D, CanvasElement2, string, ICanvasTransform>(Instance.InvokeCreateCanvasPattern))
            );
        }

        internal ICanvasTransform InvokeCreateCanvasPattern(CanvasContext2D context, CanvasElement2 image, string repetition) => context.CreatePattern(image, repetition);

        /// <summary>
        /// Four double rules feeding x, y, width and height. FillRect, StrokeRect and Rect use the
        /// same four rule names. (0, 0, 100, 50) reaches ClearRect with width 100 and height 50.
        /// </summary>
        internal void DefineClearRect(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455808)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719115), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719636), MessageSchema.DoubleColumn, false).WithHandler(
                ClearRectCall ?? (ClearRectCall = new System.Action<CanvasContext2D, double, double, double, double>(Instance.InvokeClearRect))
            );
        }

        internal void InvokeClearRect(CanvasContext2D context, double x, double y, double width, double height) => context.ClearRect(x, y, width, height);

        /// <summary>
        /// Same rules as DefineClearRect; the handler calls context.FillRect.
        /// </summary>
        internal void DefineFillRect(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455824)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719115), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719636), MessageSchema.DoubleColumn, false).WithHandler(
                FillRectCall ?? (FillRectCall = new System.Action<CanvasContext2D, double, double, double, double>(Instance.InvokeFillRect))
            );
        }

        internal void InvokeFillRect(CanvasContext2D context, double x, double y, double width, double height) => context.FillRect(x, y, width, height);

        /// <summary>
        /// Same rules as DefineClearRect; the handler calls context.StrokeRect.
        /// </summary>
        internal void DefineStrokeRect(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455841)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719115), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719636), MessageSchema.DoubleColumn, false).WithHandler(
                StrokeRectCall ?? (StrokeRectCall = new System.Action<CanvasContext2D, double, double, double, double>(Instance.InvokeStrokeRect))
            );
        }

        internal void InvokeStrokeRect(CanvasContext2D context, double x, double y, double width, double height) => context.StrokeRect(x, y, width, height);

        /// <summary>
        /// Fill binding with a single FillRule argument, typed by Bindings.KindBinding, which is
        /// used for every FillRule rule in this file.
        /// </summary>
        internal void DefineFillWithRule(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580674877)).AddRule(StringDecoder2.GetString(1580455067), Bindings.KindBinding, false).WithHandler(ClipCall ?? (ClipCall = new System.Action<CanvasContext2D, FillRule>(Instance.InvokeFillWithRule)));
        }

        internal void InvokeFillWithRule(CanvasContext2D context, FillRule rule) => context.Fill(rule);

        /// <summary>
        /// Fill binding with a single path argument typed by Bindings.PathBinding. That binding is
        /// also the type the path node's constructors attach.
        /// </summary>
        internal void DefineFillPath(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580674877)).AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false).WithHandler(FillPathCall ?? (FillPathCall = new System.Action<CanvasContext2D, IPathTarget>(Instance.InvokeFillPath)));
        }

        internal void InvokeFillPath(CanvasContext2D context, IPathTarget path) => context.Fill(path);

        /// <summary>
        /// Fill binding taking a path then a FillRule. The order matches the handler's (path, rule)
        /// parameters.
        /// </summary>
        internal void DefineFillPathWithRule(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580674877)).AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false).AddRule(StringDecoder2.GetString(1580455067), Bindings.KindBinding, false).WithHandler(StrokePathCall ?? (StrokePathCall = new System.Action<CanvasContext2D, IPathTarget, FillRule>(Instance.InvokeFillPathWithRule)));
        }

        internal void InvokeFillPathWithRule(CanvasContext2D context, IPathTarget path, FillRule rule) => context.Fill(path, rule);

        /// <summary>
        /// Argument-less clip binding. The path form with the same name is built inline in Accept.
        /// </summary>
        internal void DefineClip(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455509)).WithHandler(ResetTransformCall ?? (ResetTransformCall = new System.Action<CanvasContext2D>(Instance.InvokeClip)));
        }

        internal void InvokeClip(CanvasContext2D context) => context.Clip();

        /// <summary>
        /// Target of the inline single-path clip binding.
        /// </summary>
        internal void InvokeClipPath(CanvasContext2D context, IPathTarget path) => context.Clip(path);

        /// <summary>
        /// Argument-less binding calling context.ClipWithRule(). It shares its name with
        /// DefineClipWithFillRule and the inline path-plus-rule binding.
        /// </summary>
        internal void DefineClipWithRule(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580726051)).WithHandler(ResetCall ?? (ResetCall = new System.Action<CanvasContext2D>(Instance.InvokeClipWithRule)));
        }

        internal void InvokeClipWithRule(CanvasContext2D context) => context.ClipWithRule();

        /// <summary>
        /// ClipWithRule form taking just a FillRule.
        /// </summary>
        internal void DefineClipWithFillRule(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580726051)).AddRule(StringDecoder2.GetString(1580455067), Bindings.KindBinding, false).WithHandler(StrokePathWithRuleCall ?? (StrokePathWithRuleCall = new System.Action<CanvasContext2D, FillRule>(Instance.InvokeClipWithFillRule)));
        }

        internal void InvokeClipWithFillRule(CanvasContext2D context, FillRule rule) => context.ClipWithRule(rule);

        /// <summary>
        /// Target of the inline path-plus-FillRule clip binding.
        /// </summary>
        internal void InvokeClipPathWithRule(CanvasContext2D context, IPathTarget path, FillRule rule) => context.ClipWithRule(path, rule);

        /// <summary>
        /// Point test on the current path with a FillRule. The rules run x, y, then rule, matching
        /// the handler.
        /// </summary>
        internal void DefineIsPointInPathWithRule(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455536)).WithOption(MessageSchema.BoolColumn).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455067), Bindings.KindBinding, false).WithHandler(
                IsPointInPathWithRuleTest ?? (IsPointInPathWithRuleTest = new System.Func<CanvasContext2D, double, double, FillRule, bool>(Instance.InvokeIsPointInPathWithRule))
            );
        }

        internal bool InvokeIsPointInPathWithRule(CanvasContext2D context, double x, double y, FillRule rule) => context.IsPointInPath(x, y, rule);

        /// <summary>
        /// Point test against a given path. The path rule comes first, then x and y, and the
        /// handler is an anonymous delegate.
        /// </summary>
        internal void DefineIsPointInPathOfPath(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455536)).WithOption(MessageSchema.BoolColumn).AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                IsPointInPathPathTest ?? (IsPointInPathPathTest = new System.Func<CanvasContext2D, IPathTarget, double, double, bool>(delegate (CanvasContext2D context, IPathTarget path, double x, double y) { return context.IsPointInPath(path, x, y); }))
            );
        }

        /// <summary>
        /// Target of the inline four-argument point test (path, x, y, rule) in Accept.
        /// </summary>
        internal bool InvokeIsPointInPathOfPathWithRule(CanvasContext2D context, IPathTarget path, double x, double y, FillRule rule) => context.IsPointInPath(path, x, y, rule);

        /// <summary>
        /// Boolean point-in-stroke test on x and y.
        /// </summary>
        internal void DefineIsPointInStroke(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455452)).WithOption(MessageSchema.BoolColumn).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                IsPointInStrokeTest ?? (IsPointInStrokeTest = new System.Func<CanvasContext2D, double, double, bool>(Instance.InvokeIsPointInStroke))
            );
        }

        internal bool InvokeIsPointInStroke(CanvasContext2D context, double x, double y) => context.IsPointInStroke(x, y);

        /// <summary>
        /// Three rules: a string, then x and y. It shares its name with the inline four-argument
        /// form that adds a width.
        /// </summary>
        internal void DefineFillText(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455466)).AddRule(StringDecoder2.GetString(1580669769), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(FillTextCall ?? (FillTextCall = new System.Action<CanvasContext2D, string, double, double>(Instance.InvokeFillText)));
        }

        internal void InvokeFillText(CanvasContext2D context, string text, double x, double y) => context.FillText(text, x, y);

        /// <summary>
        /// maxWidth arrives as object, because the inline rule is typed ObjectColumn. It goes
        /// through NumericConverter.ToNullableDouble before FillText, so the last FillText argument
        /// is a double?.
        /// </summary>
        internal void InvokeFillTextWithWidth(CanvasContext2D context, string text, double x, double y, object maxWidth) => context.FillText(text, x, y, NumericConverter.ToNullableDouble(maxWidth));

        /// <summary>
        /// Stroke-text binding with text, x and y. It shares its name with
        /// DefineStrokeTextWithWidth.
        /// </summary>
        internal void DefineStrokeText(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455483)).AddRule(StringDecoder2.GetString(1580669769), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                StrokeTextCall ?? (StrokeTextCall = new System.Action<CanvasContext2D, string, double, double>(delegate (CanvasContext2D context, string text, double x, double y) { context.StrokeText(text, x, y); }))
            );
        }

        /// <summary>
        /// Four-argument form whose last rule uses Bindings.NullableValueBinding, so the handler
        /// receives a double? directly.
        /// </summary>
        internal void DefineStrokeTextWithWidth(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455483)).AddRule(StringDecoder2.GetString(1580669769), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580438582), Bindings.NullableValueBinding, false).WithHandler(
                StrokeTextWithWidthCall ?? (StrokeTextWithWidthCall = new System.Action<CanvasContext2D, string, double, double, System.Nullable<double>>(delegate (CanvasContext2D context, string text, double x, double y, System.Nullable<double> maxWidth) { context.StrokeText(text, x, y, maxWidth); }))
            );
        }

        /// <summary>
        /// Declares a TextMetricsBase result through Bindings.OrderBinding. The text is the only
        /// argument.
        /// </summary>
        internal void DefineMeasureText(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455626)).WithOption(Bindings.OrderBinding).AddRule(StringDecoder2.GetString(1580669769), MessageSchema.StringColumn, false).WithHandler(
                MeasureTextFunc ?? (MeasureTextFunc = new System.Func<CanvasContext2D, string, TextMetricsBase>(delegate (CanvasContext2D context, string text) { return context.MeasureText(text); }))
            );
        }

        /// <summary>
        /// Draws an HtmlImageElement at a point. The two position rules are the same names used as
        /// dx and dy in the slice form.
        /// </summary>
        internal void DefineDrawImage(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455636)).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.ImageElementKey, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).WithHandler(
                DrawImageCall ?? (DrawImageCall = new System.Action<CanvasContext2D, HtmlImageElement, double, double>(Instance.InvokeDrawImage))
            );
        }

        internal void InvokeDrawImage(CanvasContext2D context, HtmlImageElement image, double x, double y) => context.DrawImage(image, x, y);

        /// <summary>
        /// Same as DefineDrawImage, except that the element rule is typed
        /// SharedKeys.CanvasElementKey and the handler takes a CanvasElement2.
        /// </summary>
        internal void DefineDrawCanvas(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455636)).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.CanvasElementKey, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).WithHandler(
                DrawImageElementCall ?? (DrawImageElementCall = new System.Action<CanvasContext2D, CanvasElement2, double, double>(Instance.InvokeDrawCanvas))
            );
        }

        internal void InvokeDrawCanvas(CanvasContext2D context, CanvasElement2 image, double x, double y) => context.DrawImage(image, x, y);

        /// <summary>
        /// Five rules: the image, then x, y, width and height. The two size rule names reappear as
        /// dWidth and dHeight in the slice form.
        /// </summary>
        internal void DefineDrawImageScaled(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455636)).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.ImageElementKey, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455670), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455561), MessageSchema.DoubleColumn, false).WithHandler(
                DrawImageRectCall ?? (DrawImageRectCall = new System.Action<CanvasContext2D, HtmlImageElement, double, double, double, double>(Instance.InvokeDrawImageScaled))
            );
        }

        internal void InvokeDrawImageScaled(CanvasContext2D context, HtmlImageElement image, double x, double y, double width, double height) => context.DrawImage(image, x, y, width, height);

        /// <summary>
        /// CanvasElement2 version of the scaled draw, with an anonymous-delegate handler.
        /// </summary>
        internal void DefineDrawCanvasScaled(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455636)).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.CanvasElementKey, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455670), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455561), MessageSchema.DoubleColumn, false).WithHandler(
                DrawImageElementRectCall ?? (DrawImageElementRectCall = new System.Action<CanvasContext2D, CanvasElement2, double, double, double, double>(delegate (CanvasContext2D context, CanvasElement2 image, double x, double y, double width, double height) { context.DrawImage(image, x, y, width, height); }))
            );
        }

        /// <summary>
        /// Nine rules: the image, then the source rectangle, then the destination rectangle. The
        /// source names are the same four used by the inline getImageData binding. (img, 0, 0, 32,
        /// 32, 10, 10, 64, 64) draws a 32×32 source region into a 64×64 area at (10, 10).
        /// </summary>
        internal void DefineDrawImageSlice(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455636)).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.ImageElementKey, false).AddRule(StringDecoder2.GetString(1580455552), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455579), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580630161), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580630519), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455670), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455561), MessageSchema.DoubleColumn, false).WithHandler(
                DrawImageSliceCall ?? (DrawImageSliceCall = new System.Action<CanvasContext2D, HtmlImageElement, double, double, double, double, double, double, double, double>(Instance.InvokeDrawImageSlice))
            );
        }

        internal void InvokeDrawImageSlice(CanvasContext2D context, HtmlImageElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight) => context.DrawImage(image, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);

        /// <summary>
        /// CanvasElement2 version of the slice draw, with the same nine rules and the same handler
        /// order.
        /// </summary>
        internal void DefineDrawCanvasSlice(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455636)).AddRule(StringDecoder2.GetString(1580688911), SharedKeys.CanvasElementKey, false).AddRule(StringDecoder2.GetString(1580455552), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455579), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580630161), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580630519), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455670), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455561), MessageSchema.DoubleColumn, false).WithHandler(
                DrawImageElementSliceCall ?? (DrawImageElementSliceCall = new System.Action<CanvasContext2D, CanvasElement2, double, double, double, double, double, double, double, double>(delegate (CanvasContext2D context, CanvasElement2 image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight) { context.DrawImage(image, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight); }))
            );
        }

        /// <summary>
        /// Target of the inline one-string binding in Accept. The string goes straight to
        /// context.ResetDash.
        /// </summary>
        internal void InvokeResetDash(CanvasContext2D context, string value) => context.ResetDash(value);

        /// <summary>
        /// Argument-less binding calling context.ClosePath(). DefineCloseSubpath is a separate
        /// argument-less binding with a different name.
        /// </summary>
        internal void DefineClosePath(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580455608)).WithHandler(ResetClipCall ?? (ResetClipCall = new System.Action<CanvasContext2D>(delegate (CanvasContext2D context) { context.ClosePath(); })));
        }

        /// <summary>
        /// Width and height rules, with the same names as the last two rules of the inline
        /// getImageData binding. It shares its name and FlagBinding result with the inline form
        /// that copies an existing IImageData.
        /// </summary>
        internal void DefineCreateImageData(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454214)).WithOption(Bindings.FlagBinding).AddRule(StringDecoder2.GetString(1580630161), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580630519), MessageSchema.DoubleColumn, false).WithHandler(
                CreateImageDataFunc ?? (CreateImageDataFunc = new System.Func<CanvasContext2D, double, double, IImageData>(delegate (CanvasContext2D context, double width, double height) { return context.CreateImageData(width, height); }))
            );
        }

        /// <summary>
        /// Target of the inline rectangle-reading binding. The four doubles reach GetImageData as
        /// x, y, width and height.
        /// </summary>
        internal IImageData InvokeGetImageData(CanvasContext2D context, double x, double y, double width, double height) => context.GetImageData(x, y, width, height);

        /// <summary>
        /// The image-data rule is typed Bindings.FlagBinding, the same binding the create and get
        /// image-data functions declare for their results. It is followed by x and y.
        /// </summary>
        internal void DefinePutImageData(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454265)).AddRule(StringDecoder2.GetString(1580717580), Bindings.FlagBinding, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).WithHandler(
                PutImageDataCall ?? (PutImageDataCall = new System.Action<CanvasContext2D, IImageData, double, double>(delegate (CanvasContext2D context, IImageData imageData, double x, double y) { context.PutImageData(imageData, x, y); }))
            );
        }

        /// <summary>
        /// Extends DefinePutImageData with four more doubles, in the order dirtyX, dirtyY,
        /// dirtyWidth, dirtyHeight.
        /// </summary>
        internal void DefinePutImageDataDirty(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454265)).AddRule(StringDecoder2.GetString(1580717580), Bindings.FlagBinding, false).AddRule(StringDecoder2.GetString(1580455652), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455679), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454154), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454169), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454188), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454207), MessageSchema.DoubleColumn, false).WithHandler(
                PutImageDataDirtyCall ?? (PutImageDataDirtyCall = new System.Action<CanvasContext2D, IImageData, double, double, double, double, double, double>(Instance.InvokePutImageDataDirty))
            );
        }

        /// <summary>
        /// Forwards all seven values to the PutImageData overload in the order received.
        /// </summary>
        internal void InvokePutImageDataDirty(CanvasContext2D context, IImageData imageData, double x, double y, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight) => context.PutImageData(imageData, x, y, dirtyX, dirtyY, dirtyWidth, dirtyHeight);

        /// <summary>
        /// One double[] argument declared with Bindings.DoubleArrayBinding; the array is handed
        /// over as given.
        /// </summary>
        internal void DefineSetLineDash(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454345)).AddRule(StringDecoder2.GetString(1580454363), Bindings.DoubleArrayBinding, false).WithHandler(
                SetLineDashCall ?? (SetLineDashCall = new System.Action<CanvasContext2D, double[]>(Instance.InvokeSetLineDash))
            );
        }

        internal void InvokeSetLineDash(CanvasContext2D context, double[] pattern) => context.SetLineDash(pattern);

        /// <summary>
        /// No arguments. The result is declared with the same DoubleArrayBinding used by the
        /// setter.
        /// </summary>
        internal void DefineGetLineDash(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454376)).WithOption(Bindings.DoubleArrayBinding).WithHandler(
                GetLineDashFunc ?? (GetLineDashFunc = new System.Func<CanvasContext2D, double[]>(Instance.InvokeGetLineDash))
            );
        }

        internal double[] InvokeGetLineDash(CanvasContext2D context) => context.GetLineDash();

        /// <summary>
        /// Argument-less binding calling context.CloseSubpath(). The path node's close function
        /// uses the same decoded name.
        /// </summary>
        internal void DefineCloseSubpath(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454394)).WithHandler(
                ResetTransformStateCall ?? (ResetTransformStateCall = new System.Action<CanvasContext2D>(Instance.InvokeCloseSubpath))
            );
        }

        internal void InvokeCloseSubpath(CanvasContext2D context) => context.CloseSubpath();

        /// <summary>
        /// Two rules feeding x and y. The path node's DefinePathMoveTo uses the same name and
        /// rules.
        /// </summary>
        internal void DefineMoveTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454282)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                TranslateCall ?? (TranslateCall = new System.Action<CanvasContext2D, double, double>(Instance.InvokeMoveTo))
            );
        }

        internal void InvokeMoveTo(CanvasContext2D context, double x, double y) => context.MoveTo(x, y);

        /// <summary>
        /// Same rules as DefineMoveTo. The handler is an anonymous delegate calling context.LineTo.
        /// </summary>
        internal void DefineLineTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454297)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                ScaleCall ?? (ScaleCall = new System.Action<CanvasContext2D, double, double>(delegate (CanvasContext2D context, double x, double y) { context.LineTo(x, y); }))
            );
        }

        /// <summary>
        /// Four rules: the control point first, then the end point shared with the x and y names.
        /// (5, 0, 10, 10) reaches QuadraticCurveTo with cpx=5, cpy=0, x=10, y=10.
        /// </summary>
        internal void DefineQuadraticCurveTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454316)).AddRule(StringDecoder2.GetString(1580454325), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453967), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                SetTransformQuadCall ?? (SetTransformQuadCall = new System.Action<CanvasContext2D, double, double, double, double>(Instance.InvokeQuadraticCurveTo))
            );
        }

        internal void InvokeQuadraticCurveTo(CanvasContext2D context, double cpx, double cpy, double x, double y) => context.QuadraticCurveTo(cpx, cpy, x, y);

        /// <summary>
        /// Six rules: two control points followed by the end point, matching cp1x, cp1y, cp2x,
        /// cp2y, x, y.
        /// </summary>
        internal void DefineBezierCurveTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580453953)).AddRule(StringDecoder2.GetString(1580453997), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453990), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454011), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453900), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                SetTransformSixCall ?? (SetTransformSixCall = new System.Action<CanvasContext2D, double, double, double, double, double, double>(Instance.InvokeBezierCurveTo))
            );
        }

        internal void InvokeBezierCurveTo(CanvasContext2D context, double cp1x, double cp1y, double cp2x, double cp2y, double x, double y) => context.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y);

        /// <summary>
        /// Five rules: two points whose names are also used by the gradient functions, a third
        /// name, and the radius name that the arc bindings share. These feed x1, y1, x2, y2 and
        /// radius.
        /// </summary>
        internal void DefineArcTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580453889)).AddRule(StringDecoder2.GetString(1580455716), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455743), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580695955), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453909), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453932), MessageSchema.DoubleColumn, false).WithHandler(
                ArcToCall ?? (ArcToCall = new System.Action<CanvasContext2D, double, double, double, double, double>(Instance.InvokeArcTo))
            );
        }

        internal void InvokeArcTo(CanvasContext2D context, double x1, double y1, double x2, double y2, double radius) => context.ArcTo(x1, y1, x2, y2, radius);

        /// <summary>
        /// Same four rules as the rectangle drawing functions. The handler adds a rectangle to the
        /// current path instead of drawing it.
        /// </summary>
        internal void DefineRect(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580453923)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719115), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719636), MessageSchema.DoubleColumn, false).WithHandler(
                QuadraticCurveCall ?? (QuadraticCurveCall = new System.Action<CanvasContext2D, double, double, double, double>(Instance.InvokeRect))
            );
        }

        internal void InvokeRect(CanvasContext2D context, double x, double y, double width, double height) => context.Rect(x, y, width, height);

        /// <summary>
        /// Five rules: centre x and y, radius, start angle and end angle. It shares its name with
        /// DefineArcWithDirection.
        /// </summary>
        internal void DefineArc(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580649987)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453932), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).WithHandler(
                BezierCurveCall ?? (BezierCurveCall = new System.Action<CanvasContext2D, double, double, double, double, double>(Instance.InvokeArc))
            );
        }

        internal void InvokeArc(CanvasContext2D context, double x, double y, double radius, double startAngle, double endAngle) => context.Arc(x, y, radius, startAngle, endAngle);

        /// <summary>
        /// Adds a boolean sixth rule for the direction. The ellipse form uses a different rule name
        /// for its boolean.
        /// </summary>
        internal void DefineArcWithDirection(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580649987)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453932), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454100), MessageSchema.BoolColumn, false).WithHandler(
                EllipseCall ?? (EllipseCall = new System.Action<CanvasContext2D, double, double, double, double, double, bool>(Instance.InvokeArcWithDirection))
            );
        }

        internal void InvokeArcWithDirection(CanvasContext2D context, double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise) => context.Arc(x, y, radius, startAngle, endAngle, anticlockwise);

        /// <summary>
        /// Seven rules: centre, the two radii, rotation, and the start and end angle names shared
        /// with the arc bindings.
        /// </summary>
        internal void DefineEllipse(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454141)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454131), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454017), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454039), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).WithHandler(
                BezierCurveExtendedCall ?? (BezierCurveExtendedCall = new System.Action<CanvasContext2D, double, double, double, double, double, double, double>(Instance.InvokeEllipse))
            );
        }

        internal void InvokeEllipse(CanvasContext2D context, double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle) => context.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle);

        /// <summary>
        /// Adds an eighth boolean rule. Its name differs from the arc's direction rule, while the
        /// handler parameter is the same anticlockwise flag.
        /// </summary>
        internal void DefineEllipseWithDirection(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454141)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454131), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454017), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454039), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454052), MessageSchema.BoolColumn, false).WithHandler(
                EllipseExtendedCall ?? (EllipseExtendedCall = new System.Action<CanvasContext2D, double, double, double, double, double, double, double, bool>(Instance.InvokeEllipseWithDirection))
            );
        }

        internal void InvokeEllipseWithDirection(CanvasContext2D context, double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise) => context.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise);

        /// <summary>
        /// Width and height getters for the RasterImage2 node; the ulong values are returned
        /// unchanged.
        /// </summary>
        internal ulong GetImageWidth(RasterImage2 imageData) => imageData.Width;

        internal ulong GetImageHeight(RasterImage2 imageData) => imageData.Height;

        /// <summary>
        /// Read-only pixel-buffer property typed by MessageSchema.SchemaSlot096. It returns the
        /// image's own Uint8ClampedArray reference rather than a copy.
        /// </summary>
        internal void DefineImageData(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580704294)).WithValueDatum(MessageSchema.SchemaSlot096).WithGetter(
                GetDataFunc ?? (GetDataFunc = new System.Func<RasterImage2, Uint8ClampedArray>(Instance.GetImageBytes))
            );
        }

        internal Uint8ClampedArray GetImageBytes(RasterImage2 imageData) => imageData.Data;

        /// <summary>
        /// Wraps WidthProvider with one read-only property and no functions.
        /// </summary>
        internal void BindTextMetrics(NodeDefinition.Builder2 a)
        {
            a.SetType<WidthProvider>(10).AddNrqItem(
                TextMetricsStep ?? (TextMetricsStep = new System.Action<PropertyDefinition.Builder2>(Instance.DefineTextWidth))
            );
        }

        /// <summary>
        /// Uses the same decoded name as the RasterImage2 width property, but declares a double
        /// value column.
        /// </summary>
        internal void DefineTextWidth(PropertyDefinition.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(MessageSchema.DoubleColumn).WithGetter(
                GetTextWidthFunc ?? (GetTextWidthFunc = new System.Func<WidthProvider, double>(Instance.GetTextWidth))
            );
        }

        internal double GetTextWidth(WidthProvider metrics) => metrics.Width;

        /// <summary>
        /// Wraps IPathTarget. Three AddKiqItem constructors each Attach Bindings.PathBinding as the
        /// produced type. The copy form declares its argument with AddCheck and binds a factory
        /// with Bind, where functions use AddRule and WithHandler. The function bindings after them
        /// mirror the canvas path functions, apart from the two add-path forms and the close
        /// function.
        /// </summary>
        internal void BindPath(NodeDefinition.Builder2 a)
        {
            a.SetType<IPathTarget>(10)
                .AddKiqItem(PathBuilderHandler ?? (PathBuilderHandler = new System.Action<DelegateBinder.Builder2>(Instance.DefinePathConstructor)))
                .AddKiqItem(PathCloneStep ?? (PathCloneStep = new System.Action<DelegateBinder.Builder2>(delegate (DelegateBinder.Builder2 constructor) { constructor.Attach(Bindings.PathBinding).AddCheck(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false).Bind(ClonePathFunc ?? (ClonePathFunc = new System.Func<IPathTarget, IPathTarget>(Instance.ClonePath))); })))
                .AddKiqItem(PathFromStringStep ?? (PathFromStringStep = new System.Action<DelegateBinder.Builder2>(delegate (DelegateBinder.Builder2 constructor) { constructor.Attach(Bindings.PathBinding).AddCheck(StringDecoder2.GetString(1580565523), MessageSchema.StringColumn, false).Bind(CreatePathFromStringFunc ?? (CreatePathFromStringFunc = new System.Func<string, IPathTarget>(Instance.ParsePath))); })))
                .AddJgzItem(AddPathBinder ?? (AddPathBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefineAddPath)))
                .AddJgzItem(AddPathWithMatrixBinder ?? (AddPathWithMatrixBinder = new System.Action<FunctionBinding.Builder2>(delegate (FunctionBinding.Builder2 function) { function.WithName(StringDecoder2.GetString(1580454064)).AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false).AddRule(StringDecoder2.GetString(1580454726), PropertyKeys.PropertyKey74, false).WithHandler(AddPathWithMatrixCall ?? (AddPathWithMatrixCall = new System.Action<IPathTarget, IPathTarget, SvgMatrix>(Instance.InvokeAddPathWithMatrix))); })))
                .AddJgzItem(new System.Action<FunctionBinding.Builder2>(delegate (FunctionBinding.Builder2 function) { function.WithName(StringDecoder2.GetString(1580454394)).WithHandler(PathCloseCall ?? (PathCloseCall = new System.Action<IPathTarget>(Instance.InvokePathClose))); }))
                .AddJgzItem(PathMoveBinder ?? (PathMoveBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathMoveTo)))
                .AddJgzItem(PathMoveToBinder ?? (PathMoveToBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathLineTo)))
                .AddJgzItem(PathArcBinder ?? (PathArcBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathQuadraticCurveTo)))
                .AddJgzItem(PathBezierBinder ?? (PathBezierBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathBezierCurveTo)))
                .AddJgzItem(PathRectBinder ?? (PathRectBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathArcTo)))
                .AddJgzItem(PathRectHandlerBinder ?? (PathRectHandlerBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathRect)))
                .AddJgzItem(PathArcToBinder ?? (PathArcToBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathArc)))
                .AddJgzItem(PathEllipseExtendedBinder ?? (PathEllipseExtendedBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathArcWithDirection)))
                .AddJgzItem(PathEllipseBinder ?? (PathEllipseBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathEllipse)))
                .AddJgzItem(PathEllipseFullBinder ?? (PathEllipseFullBinder = new System.Action<FunctionBinding.Builder2>(Instance.DefinePathEllipseWithDirection)));
        }

        /// <summary>
        /// Parameterless constructor form. No arguments are checked, and each invocation returns a
        /// new IPathTarget.
        /// </summary>
        internal void DefinePathConstructor(DelegateBinder.Builder2 a)
        {
            a.Attach(Bindings.PathBinding).Bind(
                NewPathFunc ?? (NewPathFunc = () => new IPathTarget())
            );
        }

        /// <summary>
        /// Copy-constructor target. The source path arrives through the check typed
        /// Bindings.PathBinding.
        /// </summary>
        internal IPathTarget ClonePath(IPathTarget source) => new IPathTarget(source);

        /// <summary>
        /// String-constructor target. The string arrives through a check typed StringColumn and is
        /// handed to the IPathTarget constructor unparsed here.
        /// </summary>
        internal IPathTarget ParsePath(string data) => new IPathTarget(data);

        /// <summary>
        /// One path argument. It shares its name with the inline matrix form in BindPath, which
        /// adds a second, SvgMatrix, rule.
        /// </summary>
        internal void DefineAddPath(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454064)).AddRule(StringDecoder2.GetString(1580455488), Bindings.PathBinding, false).WithHandler(
                AddPathCall ?? (AddPathCall = new System.Action<IPathTarget, IPathTarget>(Instance.InvokeAddPath))
            );
        }

        /// <summary>
        /// Receiver first, then the path being added. The merge is done by IPathTarget.AddPath.
        /// </summary>
        internal void InvokeAddPath(IPathTarget path, IPathTarget other) => path.AddPath(other);

        internal void InvokeAddPathWithMatrix(IPathTarget path, IPathTarget other, SvgMatrix transform) => path.AddPath(other, transform);

        /// <summary>
        /// Target of the inline close binding in BindPath.
        /// </summary>
        internal void InvokePathClose(IPathTarget path) => path.CloseSubpath();

        /// <summary>
        /// Path-node counterpart of DefineMoveTo, with the same name and rules but an IPathTarget
        /// receiver.
        /// </summary>
        internal void DefinePathMoveTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454282)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                PathMoveToCall ?? (PathMoveToCall = new System.Action<IPathTarget, double, double>(Instance.InvokePathMoveTo))
            );
        }

        internal void InvokePathMoveTo(IPathTarget path, double x, double y) => path.MoveTo(x, y);

        /// <summary>
        /// Path-node counterpart of DefineLineTo.
        /// </summary>
        internal void DefinePathLineTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454297)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                PathLineToCall ?? (PathLineToCall = new System.Action<IPathTarget, double, double>(Instance.InvokePathLineTo))
            );
        }

        internal void InvokePathLineTo(IPathTarget path, double x, double y) => path.LineTo(x, y);

        /// <summary>
        /// Path-node quadratic curve, with the control point first and then the end point, as on
        /// the context.
        /// </summary>
        internal void DefinePathQuadraticCurveTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454316)).AddRule(StringDecoder2.GetString(1580454325), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453967), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                PathQuadraticCall ?? (PathQuadraticCall = new System.Action<IPathTarget, double, double, double, double>(Instance.InvokePathQuadraticCurveTo))
            );
        }

        internal void InvokePathQuadraticCurveTo(IPathTarget path, double cpx, double cpy, double x, double y) => path.QuadraticCurveTo(cpx, cpy, x, y);

        /// <summary>
        /// Path-node Bézier curve, with an anonymous-delegate handler. Its argument order matches
        /// the context version.
        /// </summary>
        internal void DefinePathBezierCurveTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580453953)).AddRule(StringDecoder2.GetString(1580453997), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453990), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454011), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453900), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).WithHandler(
                PathBezierCall ?? (PathBezierCall = new System.Action<IPathTarget, double, double, double, double, double, double>(delegate (IPathTarget path, double cp1x, double cp1y, double cp2x, double cp2y, double x, double y) { path.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y); }))
            );
        }

        /// <summary>
        /// Path-node arc-to, with the same five rules as DefineArcTo. The handler is stored in the
        /// PathRectCall field.
        /// </summary>
        internal void DefinePathArcTo(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580453889)).AddRule(StringDecoder2.GetString(1580455716), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580455743), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580695955), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453909), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453932), MessageSchema.DoubleColumn, false).WithHandler(
                PathRectCall ?? (PathRectCall = new System.Action<IPathTarget, double, double, double, double, double>(Instance.InvokePathArcTo))
            );
        }

        internal void InvokePathArcTo(IPathTarget path, double x1, double y1, double x2, double y2, double radius) => path.ArcTo(x1, y1, x2, y2, radius);

        /// <summary>
        /// Path-node rectangle, with the four x, y, width, height rules. The handler is stored in
        /// PathRectHandler.
        /// </summary>
        internal void DefinePathRect(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580453923)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719115), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719636), MessageSchema.DoubleColumn, false).WithHandler(
                PathRectHandler ?? (PathRectHandler = new System.Action<IPathTarget, double, double, double, double>(Instance.InvokePathRect))
            );
        }

        internal void InvokePathRect(IPathTarget path, double x, double y, double width, double height) => path.Rect(x, y, width, height);

        /// <summary>
        /// Path-node arc without a direction flag, stored in PathArcToCall.
        /// </summary>
        internal void DefinePathArc(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580649987)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453932), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).WithHandler(
                PathArcToCall ?? (PathArcToCall = new System.Action<IPathTarget, double, double, double, double, double>(Instance.InvokePathArc))
            );
        }

        internal void InvokePathArc(IPathTarget path, double x, double y, double radius, double startAngle, double endAngle) => path.Arc(x, y, radius, startAngle, endAngle);

        /// <summary>
        /// Path-node arc with the boolean direction rule, stored in PathEllipseExtendedCall.
        /// </summary>
        internal void DefinePathArcWithDirection(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580649987)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453932), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454100), MessageSchema.BoolColumn, false).WithHandler(
                PathEllipseExtendedCall ?? (PathEllipseExtendedCall = new System.Action<IPathTarget, double, double, double, double, double, bool>(Instance.InvokePathArcWithDirection))
            );
        }

        internal void InvokePathArcWithDirection(IPathTarget path, double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise) => path.Arc(x, y, radius, startAngle, endAngle, anticlockwise);

        /// <summary>
        /// Path-node ellipse with seven rules, stored in PathEllipseCall.
        /// </summary>
        internal void DefinePathEllipse(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454141)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454131), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454017), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454039), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).WithHandler(
                PathEllipseCall ?? (PathEllipseCall = new System.Action<IPathTarget, double, double, double, double, double, double, double>(Instance.InvokePathEllipse))
            );
        }

        internal void InvokePathEllipse(IPathTarget path, double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle) => path.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle);

        /// <summary>
        /// Path-node ellipse with the eighth boolean rule, stored in PathEllipseFullCall. Its rules
        /// match DefineEllipseWithDirection exactly.
        /// </summary>
        internal void DefinePathEllipseWithDirection(FunctionBinding.Builder2 a)
        {
            a.WithName(StringDecoder2.GetString(1580454141)).AddRule(StringDecoder2.GetString(1580719855), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580719866), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454131), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454017), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454039), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580453940), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454087), MessageSchema.DoubleColumn, false).AddRule(StringDecoder2.GetString(1580454052), MessageSchema.BoolColumn, false).WithHandler(
                PathEllipseFullCall ?? (PathEllipseFullCall = new System.Action<IPathTarget, double, double, double, double, double, double, double, bool>(Instance.InvokePathEllipseWithDirection))
            );
        }

        /// <summary>
        /// Forwards all nine values, including the anticlockwise flag, to IPathTarget.Ellipse in
        /// the order received.
        /// </summary>
        internal void InvokePathEllipseWithDirection(IPathTarget path, double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise) => path.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise);
    }
}
