/// <summary>
/// Picks the operation that wraps a given source by testing the source's runtime type against a
/// fixed sequence of types and building the wrapper paired with the first type that matches. The
/// matched source, typed as that test's type, goes to the wrapper's constructor, and each call
/// creates a new wrapper. A null source matches no test, and neither does a source of any type not
/// listed, so both yield null.
/// </summary>
internal static class WrapperFactory3 {
    public static GuardedOperation CreateWrapper(Pair6 source) {
        // Tests run strictly top to bottom and stop at the first match. A source that satisfied
        // more than one test would get the wrapper of the earliest one, so reordering these tests
        // can change which wrapper is built.
        if (source is ResizeTarget resizeTarget) {
            return new ResizeApplier(resizeTarget);
        }
        if (source is EntryTable11 entryTable) {
            return new EntryCopier(entryTable);
        }
        if (source is ColorMarker colorMarker) {
            return new ColorMarkerApplier(colorMarker);
        }
        if (source is CacheEntry cacheEntry) {
            return new CacheFlushJob(cacheEntry);
        }
        if (source is TextValue7 textValue7) {
            return new StartupTask(textValue7);
        }
        if (source is NamedResource namedResource) {
            return new ResetStep(namedResource);
        }
        if (source is TextValue6 textValue6) {
            return new StyleApplier(textValue6);
        }
        if (source is ImageFrame imageFrame) {
            return new GridCellLayout(imageFrame);
        }
        if (source is WeightedValue3 weightedValue) {
            return new CountOperandWriter(weightedValue);
        }
        if (source is BoundingBox3 boundingBox) {
            return new ProcessingStep(boundingBox);
        }
        if (source is RealOperand realOperand) {
            return new FloatWidthWriter(realOperand);
        }
        if (source is LabelPlacement labelPlacement) {
            return new CircleRenderer(labelPlacement);
        }
        // BezierSegment2 is tested before BezierSegment. Swapping the two tests changes the result
        // for any source that passes both.
        if (source is BezierSegment2 bezierSegment2) {
            return new ArcElement2(bezierSegment2);
        }
        if (source is BezierSegment bezierSegment) {
            return new ArcThroughPointsPainter(bezierSegment);
        }
        if (source is TextBlockBounds textBlockBounds) {
            return new ArcPainter(textBlockBounds);
        }
        if (source is PageMargins3 pageMargins) {
            return new AngleMarkerPainter(pageMargins);
        }
        // LineSegment4 is tested here, long before LineSegment3 at the end of the sequence, so the
        // same ordering rule applies to that pair.
        if (source is LineSegment4 lineSegment4) {
            return new LineSegmentPainter(lineSegment4);
        }
        if (source is NodeWrapper6 nodeWrapper6) {
            return new FillApplier(nodeWrapper6);
        }
        if (source is ColorPalette2 colorPalette) {
            return new SizeInitializer(colorPalette);
        }
        if (source is ResetState resetState) {
            return new ResetCommand2(resetState);
        }
        if (source is LayerInfo layerInfo) {
            return new ApplyRuleAction(layerInfo);
        }
        if (source is PolylineShape2 polylineShape) {
            return new PathSegmentBuilder(polylineShape);
        }
        if (source is RangeValue rangeValue) {
            return new ResultApplier(rangeValue);
        }
        // LayerCommand2 is tested before LayerCommand further down, so a source passing both gets
        // LineStyleApplier rather than ResultAssigner.
        if (source is LayerCommand2 layerCommand2) {
            return new LineStyleApplier(layerCommand2);
        }
        if (source is ResultToken resultToken) {
            return new StateRefresher(resultToken);
        }
        if (source is LineItem lineItem) {
            return new DashStyleApplier(lineItem);
        }
        if (source is FlaggedRange flaggedRange) {
            return new DefaultBrushInitializer(flaggedRange);
        }
        if (source is WeightedItem2 weightedItem) {
            return new FillColorOperator(weightedItem);
        }
        if (source is PathGeometry pathGeometry) {
            return new ArcRenderer(pathGeometry);
        }
        if (source is CalloutShape calloutShape) {
            return new ArcSectorBuilder(calloutShape);
        }
        if (source is BezierCurve bezierCurve) {
            return new ArcDrawer(bezierCurve);
        }
        if (source is StartupEntry startupEntry) {
            return new StartupAction(startupEntry);
        }
        if (source is ContentBlock contentBlock) {
            return new ContentFlusher(contentBlock);
        }
        if (source is FinishingEntry finishingEntry) {
            return new FinishingStep(finishingEntry);
        }
        if (source is OrdinalHolder ordinalHolder) {
            return new OrdinalApplier(ordinalHolder);
        }
        if (source is PropertyValue2 propertyValue) {
            return new FieldValueWriter(propertyValue);
        }
        if (source is StringList stringList) {
            return new SyncStateHandler(stringList);
        }
        if (source is ResourceHolder resourceHolder) {
            return new HatchBrushStyler(resourceHolder);
        }
        if (source is PatchCoordinates patchCoordinates) {
            return new EmptyLayoutStage(patchCoordinates);
        }
        if (source is ReferenceHolder referenceHolder) {
            return new StepHandler(referenceHolder);
        }
        if (source is SampleData sampleData) {
            return new DashStyleApplier2(sampleData);
        }
        if (source is SizedValue sizedValue) {
            return new SelectionCommitter(sizedValue);
        }
        if (source is PairedRecord2 pairedRecord) {
            return new StrokeStyleApplier(pairedRecord);
        }
        if (source is SymbolReference symbolReference) {
            return new ReturnStatementEmitter(symbolReference);
        }
        if (source is ValueHolder14 valueHolder) {
            return new LineJoinStyle2(valueHolder);
        }
        if (source is StyleSource styleSource) {
            return new DashStyleRule(styleSource);
        }
        if (source is StrokeWidthValue strokeWidthValue) {
            return new StrokeWidthUpdater(strokeWidthValue);
        }
        if (source is GridCell2 gridCell) {
            return new ResultWriter(gridCell);
        }
        if (source is NodeWrapper3 nodeWrapper3) {
            return new OperandWriter3(nodeWrapper3);
        }
        if (source is Measure measure) {
            return new StateApplier(measure);
        }
        if (source is LayerCommand layerCommand) {
            return new ResultAssigner(layerCommand);
        }
        if (source is ElementGroup3 elementGroup) {
            return new DependencyRefresher(elementGroup);
        }
        if (source is LightPoints lightPoints) {
            return new NullStateHandler(lightPoints);
        }
        if (source is BezierPath bezierPath) {
            return new ShapeRenderer(bezierPath);
        }
        if (source is PointPath2 pointPath) {
            return new FieldBinder(pointPath);
        }
        if (source is ItemList itemList) {
            return new PathShapeRenderer(itemList);
        }
        if (source is PolygonGeometry polygonGeometry) {
            return new ActionExecutor(polygonGeometry);
        }
        if (source is PointArrayShape pointArrayShape) {
            return new MarkerSymbolRenderer(pointArrayShape);
        }
        if (source is RectangleShape rectangleShape) {
            return new AssetAttacher(rectangleShape);
        }
        if (source is Annotation4 annotation) {
            return new BoundsDrawer(annotation);
        }
        if (source is NamedPriority namedPriority) {
            return new ResultForwarder(namedPriority);
        }
        if (source is Placement2 placement) {
            return new RectangleBinder(placement);
        }
        if (source is SizedBlock sizedBlock) {
            return new CommitHandler(sizedBlock);
        }
        if (source is StreamRefFactory streamRefFactory) {
            return new ConditionalAction(streamRefFactory);
        }
        if (source is IndexedBlock indexedBlock) {
            return new IndexedBlockHandler(indexedBlock);
        }
        if (source is SourceAdapter sourceAdapter) {
            return new CurrentValueAssigner(sourceAdapter);
        }
        if (source is ElementProperty elementProperty) {
            return new ElementPropertyApplier(elementProperty);
        }
        if (source is LineSegment3 lineSegment3) {
            return new EmptyPostProcessor(lineSegment3);
        }
        // Callers must handle null, which means no wrapper is paired with the source's type.
        return null;
    }
}
