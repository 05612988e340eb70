/// <summary>
/// Maps an element code or an element name to a newly constructed object, returned as IBinaryData.
/// Both methods test the input against a fixed chain of equality checks and return on the first
/// match. The result for an input therefore depends only on which branch matches first, and every
/// successful call builds a new object with `new`. Input that matches no branch yields null rather
/// than an exception, so callers must check the result. The class holds no state, and the two
/// lookups do not call each other.
/// </summary>
internal sealed class NodeFactory
{
    /// <summary>
    /// Each of the 86 numeric branches tests a different code, so the order of the tests never
    /// changes the result; it only decides how many comparisons run before a match. The listed
    /// codes lie between 65 and 185 with gaps. Any value outside the listed set, including zero and
    /// negative numbers, falls through to the null return.
    /// </summary>
    public static IBinaryData CreateFromCode(int element)
    {
        // The tests are not in ascending order: 73 is checked before 72, and 148 before 99.
        // Because no code repeats, sorting or regrouping these lines keeps every mapping intact,
        // as long as each code stays paired with its own type.
        if (element == 73)
        return new DefaultNamespaceHandler();
        if (element == 72)
        return new SourceBinding2();
        if (element == 96)
        return new TerminatorRule();
        if (element == 97)
        return new ScriptVisitor();
        if (element == 148)
        return new ObjectTypeOperator();
        if (element == 99)
        return new ColorOperator2();
        // For element 100, the tests for 73, 72, 96, 97, 148 and 99 fail first, and this seventh
        // test returns an AngleNodeProcessor.
        if (element == 100)
        return new AngleNodeProcessor();
        if (element == 86)
        return new WritingModeProperty();
        if (element == 125)
        return new CharSpacingHandler();
        if (element == 101)
        return new CharScaleObject();
        if (element == 102)
        return new CharShearOperator();
        if (element == 103)
        return new ClipRegionOperator();
        if (element == 127)
        return new TargetClipHandler();
        if (element == 104)
        return new ClipRegionPainter();
        // Code 98 is tested here, after 104, even though 96 and 97 are checked near the top. To
        // find a code, scan the whole chain rather than assume the codes are grouped by value.
        if (element == 98)
        return new ClipRegionHandler();
        if (element == 105)
        return new SelectionCommand();
        if (element == 106)
        return new ColorProfileWriter();
        if (element == 146)
        return new ObjectTypesOperator();
        if (element == 88)
        return new ColorTreatmentWriter();
        if (element == 107)
        return new PointPosition();
        if (element == 108)
        return new PointMarker();
        if (element == 87)
        return new MarkupVisitor();
        if (element == 110)
        return new FillModeHandler();
        if (element == 111)
        return new FillRuleHandler();
        if (element == 109)
        return new DitherOperator();
        if (element == 113)
        return new LineCapCommand();
        if (element == 112)
        return new DashStyleOperator();
        if (element == 114)
        return new LineJoinAttribute();
        if (element == 115)
        return new MiterLengthApplier();
        // Code 126 is tested between 115 and 116, so the run 110 to 124 is not contiguous in the
        // chain even though the values are.
        if (element == 126)
        return new ObjectSelection();
        if (element == 116)
        return new ElementRenderer5();
        if (element == 117)
        return new PageOriginOperator();
        if (element == 118)
        return new RotationEntry();
        if (element == 119)
        return new PageScaleApplier();
        if (element == 128)
        return new RenderIntentHandler();
        if (element == 120)
        return new TxModeItem();
        if (element == 121)
        return new GraphicsStateOperator();
        if (element == 122)
        return new PenWidthOperator();
        if (element == 123)
        return new RopAttributeHandler();
        if (element == 124)
        return new ControlRecordProvider();
        // The chain drops back to the 65 to 71 range here. Codes 69 and 70 have no branch, so
        // either one returns null.
        if (element == 67)
        return new MediaAttributeGroup();
        if (element == 65)
        return new MeasureAttributes();
        if (element == 71)
        return new CommentRenderer();
        if (element == 68)
        return new PageCopiesElement();
        if (element == 66)
        return new PaintStateBase();
        // Codes 145 to 163 are handled in this stretch, but 154 and 156 are missing. Element 154
        // fails every test in the method and reaches the null return.
        if (element == 145)
        return new ArcElement();
        if (element == 147)
        return new PolyBezierRecord();
        if (element == 149)
        return new BezierPathRecord();
        if (element == 150)
        return new ConnectorShape3();
        if (element == 151)
        return new LineConnectorShape();
        // Code 132 appears among the higher codes. Codes 129 to 131 have no branch and return
        // null.
        if (element == 132)
        return new OperatorSetProvider2();
        if (element == 152)
        return new BoundingBoxRenderer();
        if (element == 153)
        return new BoundingBoxTool();
        if (element == 155)
        return new SampledFunction4();
        if (element == 157)
        return new PointDataBinder();
        if (element == 133)
        return new OperatorSetProvider();
        if (element == 134)
        return new FlushFilter();
        if (element == 158)
        return new ArrowRenderer();
        if (element == 159)
        return new ConnectorShape2();
        if (element == 160)
        return new BoundingBoxAttributeGroup();
        if (element == 161)
        return new BoundingBoxElement();
        if (element == 162)
        return new EllipseParameters();
        if (element == 163)
        return new BoundingEllipseObject();
        // The codes 176 to 185 are tested out of order. Code 183 has no branch, so it yields null,
        // while 182 and 184 both yield objects.
        if (element == 176)
        return new ImageFilter2();
        if (element == 179)
        return new ImageOperator();
        if (element == 182)
        return new NullItemProvider();
        if (element == 178)
        return new PlaceholderRule();
        if (element == 181)
        return new SeparatorOperator();
        if (element == 184)
        return new ImageFilterOperator();
        if (element == 177)
        return new CcittFaxFilter();
        if (element == 180)
        return new ImageSegmentWriter();
        if (element == 185)
        return new ScanLinesRecord();
        // Codes 91 to 95 map to five different types here. Codes 89 and 90 have no branch.
        if (element == 91)
        return new StreamEntryWriter();
        if (element == 93)
        return new ArrayOperator();
        if (element == 94)
        return new StreamOperator();
        if (element == 92)
        return new StreamLengthEntry();
        if (element == 95)
        return new StreamNameElement();
        // The 79 to 85 group is also unordered, with 82 tested before 79. Codes 74 to 78 have no
        // branch and return null.
        if (element == 82)
        return new FontNameRecord();
        if (element == 79)
        return new FontDescriptor2();
        if (element == 84)
        return new TextStyleBinding();
        if (element == 81)
        return new ShapeOperator();
        if (element == 83)
        return new FontTableRecord();
        if (element == 80)
        return new TableRecord2();
        if (element == 85)
        return new FontNameProperty();
        // Codes 168 and 169 are the last mapped codes. Codes 164 to 167 and 170 to 175 have no
        // branch.
        if (element == 168)
        return new DataBlockHolder();
        if (element == 169)
        return new TextDataOperator();
        // Reached for every unlisted code, so a new element type needs a branch above this line,
        // or it gets null back.
        return null;
    }

    /// <summary>
    /// Compares the name against each literal, and then each constant, in turn with the string ==
    /// operator. In C# this operator compares the characters ordinally and case-sensitively rather
    /// than comparing references. A name that differs only in letter case, carries extra
    /// whitespace, or is null matches no literal. Such input goes on to the constant comparisons at
    /// the end and, if those also fail, to the null return.
    /// </summary>
    public static IBinaryData CreateFromName(string element)
    {
        // Dot-prefixed names such as ".REF" are matched literally with the dot included, so "REF"
        // without the dot finds no literal match.
        if (element == ".REF")
        {
            return new NumberedToken4();
        }
        if (element == ".MKLABEL")
        {
            return new LevelAction();
        }
        if (element == ".TITLE")
        {
            return new FloatOperator();
        }
        if (element == ".MKURL")
        {
            return new FloatValue3();
        }
        if (element == ".CONTENT")
        {
            return new IndexedItem9();
        }
        // Matching is on the whole string, not on a prefix or suffix. "jpegimageanno" and
        // "pngimageanno" share the "imageanno" ending, but each selects only its own branch.
        if (element == "jpegimageanno")
        {
            return new ViewBoxAdjuster();
        }
        if (element == "pngimageanno")
        {
            return new NumericOperator();
        }
        if (element == "svganno")
        {
            return new ConstantOffsetOperand();
        }
        if (element == "psimageanno")
        {
            return new HexIntOperand();
        }
        if (element == "textstampanno")
        {
            return new TextStampToken();
        }
        if (element == "URLlinkanno")
        {
            return new WordBlock();
        }
        // Keys such as "ICCHJLabCoordinatesanno" must match character for character, including the
        // run of capitals. A caller that lower-cases names before calling gets null here.
        if (element == "ICCHJLabCoordinatesanno")
        {
            return new IntegerToken();
        }
        if (element == "TwoByteCharacterCodePointanno")
        {
            return new ReferenceValue2();
        }
        if (element == "FarEastCharactersanno")
        {
            return new IndexedTag();
        }
        // Whole-string equality keeps "ExportedXMLParseanno" and "XMLParseanno" apart even though
        // one contains the other, so the order of these two branches does not matter.
        if (element == "ExportedXMLParseanno")
        {
            return new RangeHeader();
        }
        if (element == "XMLParseanno")
        {
            return new ErrorCode3();
        }
        // Spelling and case must be exact. "Httppostanno" and "UncachedHttpPostanno" capitalise
        // "post" differently, and "httppostanno" in lower case falls through every literal.
        if (element == "UncachedHttpGetanno")
        {
            return new IntValue();
        }
        if (element == "Httppostanno")
        {
            return new IntegerValue();
        }
        if (element == "UncachedHttpPostanno")
        {
            return new ScalarValue();
        }
        if (element == "StyleProcessorCompleteExecutionanno")
        {
            return new IndexedToken2();
        }
        if (element == "FopStyleProcessorCompleteExecutionanno")
        {
            return new VersionTag();
        }
        // The plain and "WithCycl" forms of the same stem are separate keys, so
        // "StyleProcessorNextInstructionanno" cannot match
        // "StyleProcessorNextInstructionWithCyclanno", or the reverse.
        if (element == "StyleProcessorNextInstructionanno")
        {
            return new NumberedName();
        }
        if (element == "StyleProcessorHandleOneInstructionanno")
        {
            return new NumericReference();
        }
        if (element == "InstructionReadAllFullBoxanno")
        {
            return new DefaultRenderer();
        }
        if (element == "StyleProcessorNextInstructionWithCyclanno")
        {
            return new ValueAction();
        }
        if (element == "StyleProcessorHandleOneInstructionWithCyclanno")
        {
            return new RowReference();
        }
        if (element == "InstructionReadAllFullBoxWithCyclanno")
        {
            return new PageNumberTag();
        }
        // The suffixes vary between keys ("anno", "Anno", "Annotation"), and a name must use
        // exactly the spelling written here.
        if (element == "DocxParseAnnotation")
        {
            return new PlacementSettings();
        }
        if (element == "javascriptlinkanno")
        {
            return new ScriptLinkToken();
        }
        if (element == "jscommandanno")
        {
            return new FloatOption();
        }
        if (element == "jsembeddedanno")
        {
            return new EmbeddedScriptToken();
        }
        if (element == "XMLDecompanno")
        {
            return new TextValue();
        }
        if (element == "XMLCompanno")
        {
            return new CompressedTextValue();
        }
        // The three "javascript..." keys differ after the shared prefix, so "javascriptlinkanno",
        // "javascriptjScriptanno" and "javascriptAdobeanno" each resolve to a different type.
        if (element == "javascriptjScriptanno")
        {
            return new IndexReference();
        }
        if (element == "DocHqlAnnotation")
        {
            return new LiteralParser2();
        }
        if (element == "javascriptAdobeanno")
        {
            return new NumberedReference2();
        }
        if (element == "filelinkanno")
        {
            return new SignedLevelControlWord();
        }
        if (element == "fileembeddedanno")
        {
            return new FlaggedToken();
        }
        if (element == "breakanno")
        {
            return new ReferenceToken();
        }
        if (element == "breakpropsanno")
        {
            return new GlyphReference();
        }
        if (element == "HtmlxAPanno")
        {
            return new IndexedRegister();
        }
        if (element == "FontYAnno")
        {
            return new IndexedOperator2();
        }
        if (element == "UIimageanno")
        {
            return new SizeDirective();
        }
        if (element == "GUIstateimageanno")
        {
            return new PrefixedFloatValue();
        }
        if (element == "TopBottomPicturesanno")
        {
            return new StubEntry();
        }
        if (element == "GUIstateTopBottomPicturesanno")
        {
            return new DefaultEntry2();
        }
        if (element == "FootnoteClickProcessorDefaultActionsanno")
        {
            return new DurationSpec();
        }
        if (element == "DestinationClickProcessorDefaultActionsanno")
        {
            return new ElementIndex();
        }
        if (element == "AbbreviationClickProcessorDefaultActionsanno")
        {
            return new LayoutCode();
        }
        if (element == "ScriptableCanvasEllipseanno")
        {
            return new DimensionSpec2();
        }
        if (element == "colorByNameanno")
        {
            return new NumericControlWord();
        }
        if (element == "ScriptableCanvasRectanglesanno")
        {
            return new SizeOption();
        }
        if (element == "ScriptableCanvasPolygonsanno")
        {
            return new IndexedEntry3();
        }
        if (element == "AbsoluteTransformationsanno")
        {
            return new ValueItem();
        }
        if (element == "ComplexTransformationsanno")
        {
            return new BitmapTypeRecord();
        }
        if (element == "ScriptableCanvasParsedSvganno")
        {
            return new IntegerSetting();
        }
        if (element == "ChartHGridanno")
        {
            return new IntegerValue3();
        }
        // "JavaVirtMemAnnotation" uses the long "Annotation" suffix. The shorter "JavaVirtMemAnno"
        // does not match it.
        if (element == "JavaVirtMemAnnotation")
        {
            return new FeatureTagParser();
        }
        if (element == "HtmlcAnno")
        {
            return new ScalarValue2();
        }
        if (element == "WikiHqlAnnotation")
        {
            return new NumberToken();
        }
        if (element == "HqldocAnnotation")
        {
            return new NumberedItem();
        }
        if (element == "LatexAnnotation")
        {
            return new IntegerValue4();
        }
        if (element == "LatexHqlAnnotation")
        {
            return new IndexedValue();
        }
        if (element == "trafoMatrixanno")
        {
            return new IntegerOperand();
        }
        if (element == "ReflectionByReferenceAnno")
        {
            return new IndexOperand2();
        }
        if (element == "Xarabic3dAnno")
        {
            return new ParameterSet();
        }
        if (element == "Threed2dAnno")
        {
            return new CoordinateOperand();
        }
        if (element == "Rectangular3dAnno")
        {
            return new LengthValue4();
        }
        if (element == "Spherical3dAnno")
        {
            return new IntRangeOperand();
        }
        if (element == "Circular3dAnno")
        {
            return new FloatValue4();
        }
        // "RobotSurvey3dAnno" here, and "RobotSurveyAnno3d" and "RobotSurveyAnno" further down,
        // are three separate keys; where "3d" sits changes which branch matches.
        if (element == "RobotSurvey3dAnno")
        {
            return new SequenceTag();
        }
        if (element == "ScriptInCssAnno")
        {
            return new ColorAdjustment();
        }
        if (element == "XarabicStyleExecSequenceanno")
        {
            return new GridPosition2();
        }
        if (element == "XarabicInstructionsExecuteanno")
        {
            return new NamespaceRule2();
        }
        if (element == "XarabicScriptsAnnotation")
        {
            return new LengthSpec();
        }
        // "BuildRefAnno1" and "BuildRefAnno2" differ only in the final digit and map to different
        // types.
        if (element == "BuildRefAnno1")
        {
            return new PenWidth();
        }
        if (element == "JsDomUpdateAbstractEventImplAnno")
        {
            return new SignedOffset();
        }
        if (element == "JsDomUpdateAbstractDocumentImplAnno")
        {
            return new IndexedItem();
        }
        if (element == "ProxyFrameWrapAnno")
        {
            return new IntegerOperand2();
        }
        if (element == "DOMLoadHtmlfromFileAnno")
        {
            return new FloatTag();
        }
        if (element == "RelativeRealpathanno")
        {
            return new ScalarOperator();
        }
        if (element == "DOMXamlLoadXmlfromFileAnno")
        {
            return new OffsetOption();
        }
        if (element == "ScriptaculousDragListanno")
        {
            return new ParityToken();
        }
        if (element == "AccessSequencesanno")
        {
            return new BoundedNumber();
        }
        if (element == "FireAndChangeHoverClassanno")
        {
            return new ScalarAdjustment();
        }
        // "FireAndChangeHoverClassanno" and "FireRandomHoverLifecycleAnno" both contain "Hover"
        // but are different keys, so each returns its own type.
        if (element == "FireRandomHoverLifecycleAnno")
        {
            return new NumericSetting();
        }
        if (element == "DialogFormAnno")
        {
            return new NullDataProvider();
        }
        if (element == "ScriptInSvganno")
        {
            return new BoundedIntegerValue();
        }
        if (element == "jspanno")
        {
            return new DecibelValue();
        }
        if (element == "ScriptaculousDragndropanno")
        {
            return new NumberedReference();
        }
        if (element == "InternalOperationReferenceAnno")
        {
            return new ResetAction();
        }
        if (element == "JaxbPostRequestAnno")
        {
            return new RequestValue();
        }
        if (element == "PostTestAnno")
        {
            return new FixedValue();
        }
        if (element == "TestDecodeAnno")
        {
            return new DecodedValue();
        }
        if (element == "XmlToXamlAnno")
        {
            return new RangedFloatValue();
        }
        if (element == "JMVMInternalsAnno")
        {
            return new ColumnMarker();
        }
        // "XarabicPostRequestAnno" and, further down, "XarabicAnnoPostRequest" hold the same words
        // in a different order. They are separate keys with separate results.
        if (element == "XarabicPostRequestAnno")
        {
            return new PostedValue();
        }
        if (element == "SecureFileAnno")
        {
            return new NumberedEntry();
        }
        if (element == "JifoyfheAnno")
        {
            return new NumberedToken2();
        }
        if (element == "RepeatTraverseAnno")
        {
            return new IndexedToken();
        }
        if (element == "CheckFileAnno")
        {
            return new IndexValue2();
        }
        if (element == "CallHttpPostAnno")
        {
            return new FloatOperand();
        }
        if (element == "BuildRefAnno2")
        {
            return new IntegerValue8();
        }
        if (element == "HidingAnno")
        {
            return new CompactSpec();
        }
        if (element == "CloningAnno")
        {
            return new CloneValue();
        }
        if (element == "RobotSurveyAnno3d")
        {
            return new OrdinalCommand();
        }
        if (element == "OccurException1Anno")
        {
            return new SlotAction();
        }
        if (element == "RobotSurveyAnno")
        {
            return new IndexedOperator();
        }
        if (element == "PlausibleAuthzAnno")
        {
            return new RowMarker();
        }
        if (element == "IndiscreetLogicAnnotation")
        {
            return new LabelledAction();
        }
        // These two keys have no "Anno" suffix. The method treats them as plain lookups like every
        // other key.
        if (element == "Rot13Filterer")
        {
            return new NumberedToken();
        }
        if (element == "Base64Filterer")
        {
            return new SwitchOperand();
        }
        if (element == "ChangeWishList")
        {
            return new Sequence();
        }
        if (element == "HexEncodeAnno")
        {
            return new FloatArrayValue2();
        }
        if (element == "HtmlaAnno")
        {
            return new FloatSeries();
        }
        if (element == "HtmlaCallHtmlaAnno")
        {
            return new FloatArrayValue3();
        }
        if (element == "Xml2HtmlaAnno")
        {
            return new NumberedToken3();
        }
        if (element == "XamlToXmlAnno")
        {
            return new PathData2();
        }
        // The keys in this stretch, such as "Html2JavaConvertAnno" and "Java2HtmlConvertAnno", are
        // distinct strings whose branches only construct objects. No conversion runs inside this
        // method.
        if (element == "Html2JavaConvertAnno")
        {
            return new Vector4Data();
        }
        if (element == "HtmlBuilderAnno")
        {
            return new ViewBoxValue();
        }
        if (element == "Java2HtmlConvertAnno")
        {
            return new BoundingBox4();
        }
        if (element == "JavaEncodingConvertAnno")
        {
            return new RectangleValue();
        }
        if (element == "HtmlcConvertAnno")
        {
            return new ConvertedFloatValue();
        }
        if (element == "GraphvizAnno")
        {
            return new FloatArrayProperty();
        }
        if (element == "FieldAnnoRead")
        {
            return new FloatPair();
        }
        if (element == "SeargableKeyValueTableAnno")
        {
            return new FloatArrayBlock();
        }
        // ".ENUMS" and ".FIELD" use the dot-prefixed style of the first keys but sit here. Each
        // branch returns on its own distinct literal, so where they sit among the literals does
        // not change the result.
        if (element == ".ENUMS")
        {
            return new FloatVector();
        }
        if (element == ".FIELD")
        {
            return new NumericArrayValue();
        }
        if (element == "springXmlAnno")
        {
            return new FloatArrayValue();
        }
        if (element == "TimerSchedulerAnno")
        {
            return new TextNode4();
        }
        if (element == "CompileExecuteAnno")
        {
            return new EmptyTemplate();
        }
        if (element == "BeanTestAnno")
        {
            return new FloatPair2();
        }
        if (element == "XarabicAnnoPostRequest")
        {
            return new FloatRange();
        }
        if (element == "PostRequestClientAnnotation")
        {
            return new Point42();
        }
        if (element == "ANNOThreadCallerRunsAnno")
        {
            return new ModeSetting3();
        }
        if (element == "RobotThreadPoolBasedAnno")
        {
            return new Offset();
        }
        if (element == "PrepareAndCallAnno")
        {
            return new FloatPairAttribute();
        }
        if (element == "UIimageGIFAnno")
        {
            return new SpacingSpec();
        }
        if (element == ".CANTALONE")
        {
            return new DigitCommand();
        }
        // "HtmlToXhtmlTransformAgent" ends in "Agent" rather than an annotation suffix and is
        // matched exactly like the rest.
        if (element == "HtmlToXhtmlTransformAgent")
        {
            return new CharacterToken();
        }
        if (element == "XamlStyleProcessorExecAnno")
        {
            return new Vector2Data();
        }
        if (element == "EmailAnno")
        {
            return new SlotData();
        }
        if (element == "XamlStyleBuilderAnno")
        {
            return new ShapeStyle();
        }
        if (element == "OfflineWebStorageAnno")
        {
            return new PatternSetCommand();
        }
        if (element == "CurrentNodeSearchAnno")
        {
            return new ClampSpec();
        }
        if (element == "StaticImportsAnno")
        {
            return new BitmapCommand();
        }
        if (element == "CoverageAnno")
        {
            return new VersionedProperty();
        }
        if (element == "WorkerAnno")
        {
            return new Equalizer();
        }
        if (element == "EmbeddedXMLNamespaceSkipParserAnno")
        {
            return new IndexedItem10();
        }
        if (element == "XmlParserConfig")
        {
            return new FloatPairSetting();
        }
        if (element == "WorkerPollingAnno")
        {
            return new NullLabel();
        }
        if (element == "CurrentElementAttributeAnno")
        {
            return new PositionTracker();
        }
        // The "script" keys differ by a single capital letter, as in "scriptEAnno" and
        // "scriptGAnno", so one wrong letter selects a different type or none.
        if (element == "scriptEAnno")
        {
            return new CoordinatePair3();
        }
        if (element == "scriptGAnno")
        {
            return new ModeOption();
        }
        if (element == "scriptHAnno")
        {
            return new OffsetPair();
        }
        if (element == "scriptDAnno")
        {
            return new PointValue();
        }
        if (element == "scriptBAnno")
        {
            return new TerminatedText();
        }
        if (element == "scriptIAnno")
        {
            return new IntegerValue2();
        }
        if (element == "CreateXMLFromTemplateAnno")
        {
            return new SeparatorSpec();
        }
        if (element == "SendfileAnnoAsync")
        {
            return new RelativeSize();
        }
        if (element == "KeysAnno")
        {
            return new StatementNode();
        }
        if (element == "CreateFromDOMAnno")
        {
            return new OperatorToken2();
        }
        if (element == "XamlStyleProcessorCompleteExecutionAnno")
        {
            return new CompletionToken();
        }
        if (element == "FOPStyleProcessorExecutionAnno")
        {
            return new SemicolonSeparator();
        }
        if (element == "TimingAnno")
        {
            return new LabeledToken();
        }
        if (element == "FileExecutionAnno")
        {
            return new ColorTransform();
        }
        // "TemplateVersion74" is compared as text. The 74 is part of the key, and no number is
        // parsed or range-checked.
        if (element == "TemplateVersion74")
        {
            return new TaskCountOption();
        }
        if (element == "XmlElementVisatorAnno")
        {
            return new LayoutParams();
        }
        if (element == "CSSclassTestAnno")
        {
            return new PageCountSetting();
        }
        // "CSSclassTestAnno" and "CSSClassTest2Anno" differ in the case of "class" as well as in
        // the digit. A key this far down is compared against every earlier literal before it
        // matches, so lookup time grows with a key's position in the chain.
        if (element == "CSSClassTest2Anno")
        {
            return new AssignmentToken();
        }
        // From here the comparisons use public constants of the token types instead of literals.
        // Changing one of those constants changes which name selects that token. A constant equal
        // to any earlier literal is never reached, because the earlier branch returns first.
        if (element == BackspaceToken.Backspace)
        {
            return new BackspaceToken();
        }
        if (element == TabDelimiter.Separator)
        {
            return new TabDelimiter();
        }
        if (element == NewLineSeparator.NewLine)
        {
            return new NewLineSeparator();
        }
        if (element == VerticalTabToken.Separator)
        {
            return new VerticalTabToken();
        }
        if (element == PageBreakSymbol.FormFeed)
        {
            return new PageBreakSymbol();
        }
        if (element == CarriageReturnToken.CarriageReturn)
        {
            return new CarriageReturnToken();
        }
        // MarkerNode.marker and MarkerElement.Marker are two different constants, tested in this
        // order. If their values were equal, only a MarkerNode would ever be returned.
        if (element == MarkerNode.marker)
        {
            return new MarkerNode();
        }
        if (element == MarkerElement.Marker)
        {
            return new MarkerElement();
        }
        if (element == WhitespaceNode.Space)
        {
            return new WhitespaceNode();
        }
        // Reached when no literal or constant equals the name, so the caller receives null rather
        // than an exception for an unknown name.
        return null;
    }
}
