/*
 * Defines content-stream operators that carry their operands as PDF objects, a text-field
 * appearance that draws pre-laid-out lines, and an indexed path operand. Each operator class takes
 * its operands either from typed constructor arguments or from a parsed list through SetItems.
 * WriteBody serializes those operands back out, and RunCore applies them to the visitor's graphics
 * state. ExtGStateOperation is the largest of these. It copies every entry present in a looked-up
 * graphics-state dictionary into the current settings and may render a soft-mask form inside a
 * transparency group. TextFieldAppearance builds an operator list for a text field from lines
 * gathered at construction, falling back to the base field's appearance when no line layout
 * applies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
namespace DraneZo
{
    internal sealed partial class LineToSegment : ContentOperatorBase2
    {
        /// <summary>
        /// The point's coordinates, filled either by the constructor or by SetItems from parsed
        /// operands; both stay null until one of those runs.
        /// </summary>
        private INumericValue x;
        private INumericValue y;
        /// <summary>
        /// Wraps the two doubles as numeric PDF objects, so RunCore and WriteBody handle built and
        /// parsed instances the same way.
        /// </summary>
        public LineToSegment(double x, double y)
            :
            this()
        {
            SetX(PdfObjectFactory.CreateNumber(x));
            SetY(PdfObjectFactory.CreateNumber(y));
        }
        public INumericValue GetX()
        {
            return x;
        }
        private void SetX(INumericValue value)
        {
            x = value;
        }
        public INumericValue GetY()
        {
            return y;
        }
        private void SetY(INumericValue value)
        {
            y = value;
        }
        /// <summary>
        /// Needs exactly two operands, with X first and Y second. Any other count leaves the
        /// coordinates untouched and sets isActive to false instead of throwing.
        /// </summary>
        public override void SetItems(List<IPdfObject> items)
        {
            if (items.Count == 2)
            {
                SetY(items[1].GetFilter());
                SetX(items[0].GetFilter());
                return;
            }
            isActive = false;
        }
        /// <summary>
        /// Writes X before Y, the same order SetItems reads them back, so a written operator parses
        /// back to the same point.
        /// </summary>
        protected override void WriteBody(ContentWriter writer)
        {
            WriteItem(writer, GetX());
            WriteItem(writer, GetY());
        }
        /// <summary>
        /// Extends the current path with a straight line to (X, Y), converted to floats. There must
        /// already be a path in the graphics state: a null path throws InvalidOperationException
        /// rather than starting one.
        /// </summary>
        protected override void RunCore(OperatorVisitor visitor)
        {
            IGraphicsPath path = visitor.GetGraphicsState().GetPath();
            if (path == null)
            {
                throw new InvalidOperationException();
            }
            float pointX = GetX().GetFloat();
            path.LineTo(pointX, GetY().GetFloat());
        }
        /// <summary>
        /// Wraps this operand holder in the LineTo operator at the given index.
        /// </summary>
        public override Operator CreateOperator(int index)
        {
            return new Operators.LineTo(index, this);
        }
    }
    internal sealed partial class MiterLimitOperand : ContentOperatorBase2
    {
        /// <summary>
        /// The single operand, null until the constructor or SetItems supplies it.
        /// </summary>
        private INumericValue miterLimit;
        public MiterLimitOperand(double value)
            :
            this()
        {
            SetMiterLimit(new NumberValue(value));
        }
        public INumericValue GetMiterLimit()
        {
            return miterLimit;
        }
        private void SetMiterLimit(INumericValue value)
        {
            miterLimit = value;
        }
        /// <summary>
        /// Copies the limit as a float into the current graphics settings; it is not validated or
        /// clamped here.
        /// </summary>
        protected override void RunCore(OperatorVisitor visitor)
        {
            IGraphicsSettings settings = visitor.GetGraphicsState().GetGraphicsSettings();
            settings.SetMiterLimit(GetMiterLimit().GetFloat());
        }
        public override Operator CreateOperator(int index)
        {
            return new Operators.SetMiterLimit(index, this);
        }
        /// <summary>
        /// Accepts only a one-operand list. Any other count marks the operator inactive and keeps
        /// the previous limit.
        /// </summary>
        public override void SetItems(List<IPdfObject> items)
        {
            if (items.Count == 1)
            {
                SetMiterLimit(items[0].GetFilter());
                return;
            }
            isActive = false;
        }
        protected override void WriteBody(ContentWriter writer)
        {
            WriteItem(writer, GetMiterLimit());
        }
    }
    internal sealed partial class ExtGStateOperation : ContentOperatorBase2
    {
        /// <summary>
        /// Name of the resource entry that RunCore looks up; it is also the only operand written
        /// back.
        /// </summary>
        private INamedValue resourceName;
        public ExtGStateOperation(string name)
            :
            this()
        {
            SetResourceName(new NameObject2(name));
        }
        public INamedValue GetResourceName()
        {
            return resourceName;
        }
        private void SetResourceName(INamedValue value)
        {
            resourceName = value;
        }
        /// <summary>
        /// Looks the resource name up in the dictionary returned by GetFonts on the visitor's
        /// current resources and wraps the result as a graphics-state dictionary. Then, for each
        /// entry that is present, it overwrites the matching setting; an absent entry (null) leaves
        /// that setting as it was. The method ends by either drawing a soft mask or clearing the
        /// current one.
        /// </summary>
        protected override void RunCore(OperatorVisitor visitor)
        {
            IFontProgram fontProgram = default(IFontProgram);
            INamedValue name = GetResourceName();
            INodeTree3 extGState = PdfObjectFactory.CreateExtGState(visitor.GetResources().GetFonts().GetValue(name).GetParent());
            IGraphicsSettings settings = visitor.GetGraphicsState().GetGraphicsSettings();
            IObjectList dashes = extGState.GetNodeText();
            // A new float array is sized to the list's count and then filled element by element,
            // so an empty list gives an empty array rather than leaving old values.
            if (dashes != null)
            {
                settings.SetDashes(new float[dashes.GetCount()]);
                for (int index = 0; index < dashes.GetCount(); index++)
                {
                    settings.Dashes()[index] = dashes[index].GetFilter().GetFloat();
                }
            }
            INumericValue opacity = extGState.GetNamespace();
            if (opacity != null)
            {
                settings.SetOpacity(opacity.GetDouble());
            }
            // The list's first element is resolved into a font program, and its second element is
            // used as the size. The font matrix is set only when a program could be created, but
            // the size is applied either way.
            if (extGState.GetNodeName() != null)
            {
                IObjectList font = extGState.GetNodeName();
                fontProgram = PdfObjectFactory.CreateFont(font[0].GetDefaultColorSpace());
                INumericValue fontSize = font[1].GetFilter();
                if (fontProgram != null)
                {
                    visitor.GetGraphicsState().GetTextState().SetFontMatrix(fontProgram.Matrix());
                }
                visitor.GetGraphicsState().GetTextState().SetFontSize(fontSize.GetDouble());
            }
            INumericValue lineCap = extGState.GetRootNode();
            if (lineCap != null)
            {
                // The integer from this entry is cast straight to the enum and is not
                // range-checked.
                settings.SetDashPattern((IDashPattern)lineCap.GetInt());
            }
            INumericValue lineJoin = extGState.GetParentNode();
            if (lineJoin != null)
            {
                settings.SetTransform((IRenderMode)lineJoin.GetInt());
            }
            INumericValue miterLimit = extGState.GetSchema();
            if (miterLimit != null)
            {
                settings.SetMiterLimit(miterLimit.GetFloat());
            }
            INumericValue lineWidth = extGState.GetChildNodes();
            if (lineWidth != null)
            {
                settings.SetLineWidth(lineWidth.GetFloat());
            }
            INamedValue intent = extGState.GetNodeKind();
            // Starts from AbsoluteColorimetric, so a name that matches none of the four
            // comparisons still results in AbsoluteColorimetric being set.
            if (intent != null)
            {
                IGraphicsState5 renderingIntent = IGraphicsState5.AbsoluteColorimetric;
                string intentName = intent.GetName();
                if (intentName == StringDecoder.Decode(-1297987276))
                {
                    renderingIntent = IGraphicsState5.AbsoluteColorimetric;
                }
                else if (intentName == StringDecoder.Decode(-1297987108))
                {
                    renderingIntent = IGraphicsState5.Perceptual;
                }
                else if (intentName == StringDecoder.Decode(-1297987192))
                {
                    renderingIntent = IGraphicsState5.RelativeColorimetric;
                }
                else if (intentName == StringDecoder.Decode(-1297987256))
                {
                    renderingIntent = IGraphicsState5.Saturation;
                }
                settings.SetBackground(renderingIntent);
            }
            IPdfObject blend = extGState.GetOwnerDocument();
            // A plain name is used directly, and an array contributes its first element's name.
            // Any other kind of value keeps the initial name, which is the same one the first
            // comparison maps to Normal.
            if (blend != null)
            {
                string blendName = StringDecoder.Decode(-1297751218);
                if (blend.IsHidden())
                {
                    blendName = blend.GetItems().GetName();
                }
                else if (blend.IsArray())
                {
                    blendName = blend.GetRect()[0].GetItems().GetName();
                }
                // An unmatched name falls through to Normal. The Saturation comparison uses the
                // same decoded value as the Saturation rendering intent above.
                BlendMode mode = BlendMode.Normal;
                if (blendName == StringDecoder.Decode(-1297751218))
                {
                    mode = BlendMode.Normal;
                }
                else if (blendName == StringDecoder.Decode(-1297274445))
                {
                    mode = BlendMode.Multiply;
                }
                else if (blendName == StringDecoder.Decode(-1297279553))
                {
                    mode = BlendMode.Screen;
                }
                else if (blendName == StringDecoder.Decode(-1297315610))
                {
                    mode = BlendMode.Overlay;
                }
                else if (blendName == StringDecoder.Decode(-1297314027))
                {
                    mode = BlendMode.Darken;
                }
                else if (blendName == StringDecoder.Decode(-1297315600))
                {
                    mode = BlendMode.Lighten;
                }
                else if (blendName == StringDecoder.Decode(-1297315646))
                {
                    mode = BlendMode.ColorDodge;
                }
                else if (blendName == StringDecoder.Decode(-1297315680))
                {
                    mode = BlendMode.ColorBurn;
                }
                else if (blendName == StringDecoder.Decode(-1297315664))
                {
                    mode = BlendMode.HardLight;
                }
                else if (blendName == StringDecoder.Decode(-1297315712))
                {
                    mode = BlendMode.SoftLight;
                }
                else if (blendName == StringDecoder.Decode(-1297315629))
                {
                    mode = BlendMode.Difference;
                }
                else if (blendName == StringDecoder.Decode(-1297315696))
                {
                    mode = BlendMode.Exclusion;
                }
                else if (blendName == StringDecoder.Decode(-1297315744))
                {
                    mode = BlendMode.Hue;
                }
                else if (blendName == StringDecoder.Decode(-1297987256))
                {
                    mode = BlendMode.Saturation;
                }
                else if (blendName == StringDecoder.Decode(-1297759660))
                {
                    mode = BlendMode.Color;
                }
                else if (blendName == StringDecoder.Decode(-1297267745))
                {
                    mode = BlendMode.Luminosity;
                }
                settings.SetBlendMode(mode);
            }
            INumericValue tolerance = extGState.GetTolerance();
            if (tolerance != null)
            {
                settings.SetTolerance(tolerance.GetFloat());
            }
            INumericValue scale = extGState.GetLocalName();
            if (scale != null)
            {
                settings.SetScaleY(scale.GetFloat());
            }
            IPdfObject softMask = extGState.GetSoftMask();
            // A soft-mask entry that IsVisibleOnScreen is first resolved one level through
            // GetDefaultColorSpace().GetNext(), and only then is it tested.
            if (softMask != null && softMask.IsVisibleOnScreen())
            {
                softMask = softMask.GetDefaultColorSpace().GetNext();
            }
            // The mask is drawn only when it is not IsHidden and is IsLocked. The early return
            // skips ClearSoftMask, so every other case, including a missing entry, clears any mask
            // already active.
            if (softMask != null && !softMask.IsHidden() && softMask.IsLocked())
            {
                DrawSoftMask(visitor, softMask);
                return;
            }
            visitor.GetGraphicsState().ClearSoftMask();
        }
        /// <summary>
        /// Builds a transparency group from the mask dictionary's form stream and renders that
        /// form's content into it. Nothing is drawn unless both the form and its group info could
        /// be created.
        /// </summary>
        private void DrawSoftMask(OperatorVisitor visitor, IPdfObject softMask)
        {
            IDocumentNode3 form;
            IDictionaryNode maskDictionary = softMask.GetParent();
            form = null;
            IRangeState group = null;
            IImageData colorSpace = null;
            // Stays 0 when no stream is found; otherwise it is the stream's start index, pushed
            // for the duration of the form drawing.
            int objectId = 0;
            if (maskDictionary.ContainsKey(StringDecoder.Decode(-1297639555)))
            {
                IPdfObject groupObject = maskDictionary.GetValue(StringDecoder.Decode(-1297639555));
                ICompositeList stream = null;
                // The group entry may be indirect, so it is resolved through
                // GetDefaultColorSpace().GetNext() before being read as a stream, just as RunCore
                // resolves the mask itself.
                if (groupObject.IsVisibleOnScreen())
                {
                    stream = groupObject.GetDefaultColorSpace().GetNext().AsStream();
                }
                else
                {
                    stream = groupObject.AsStream();
                }
                if (stream != null)
                {
                    objectId = stream.GetMetadata3().GetStartIndex();
                    form = (object)PdfObjectFactory.CreateForm(stream, visitor.GetResources()) as IDocumentNode3;
                    if (form != null)
                    {
                        INamedNodeMap groupInfo = PdfObjectFactory.CreateGroupInfo(form.GetStart());
                        if (groupInfo != null)
                        {
                            colorSpace = groupInfo.GetOwnerNode();
                            // The group is created with the current state's depth. The colour
                            // space passed here is also kept for building the backdrop below.
                            group = TransparencyGroupFactory.Create(visitor.GetGraphicsState(), groupInfo.IsEmpty2(), groupInfo.ContainsKey(), groupInfo.GetOwnerNode(), maskDictionary, new int?(visitor.GetGraphicsState().GetDepth()));
                        }
                    }
                }
            }
            if (form != null && group != null)
            {
                SoftMaskBackdrop backdrop = null;
                // A backdrop is built only when two keys are present and a third entry equals the
                // same name the blend-mode comparison maps to Luminosity. Otherwise backdrop stays
                // null.
                if (maskDictionary.ContainsKey(StringDecoder.Decode(-1297280350)) && maskDictionary.ContainsKey(StringDecoder.Decode(-1297639675)) && maskDictionary[StringDecoder.Decode(-1297639675)].GetItems().GetIsOn() == StringDecoder.Decode(-1297267745))
                {
                    IChildCollection backdropColor = PdfObjectFactory.CreateChildren(maskDictionary.GetValue(StringDecoder.Decode(-1297280350)).GetRect(), colorSpace);
                    backdrop = new SoftMaskBuilder().Build(backdropColor, colorSpace, visitor);
                }
                // Calls are strictly nested: BeginGroup/EndGroup on the outside, then
                // SaveState/RestoreState with PushObjectId/PopObjectId, then
                // PushResources/PopResources. Each pair sits in a finally block, so an exception
                // while drawing still unwinds every level in reverse order.
                visitor.GetGraphicsState().BeginGroup(group, backdrop);
                try
                {
                    visitor.GetGraphicsState().SaveState();
                    try
                    {
                        visitor.GetGraphicsState().PushObjectId(objectId);
                        IObjectList matrix = form.GetSibling();
                        // Applies the form's six-element matrix, read in order as floats, before
                        // the bounds are set, so the bounds are interpreted in the form's own
                        // space.
                        visitor.GetGraphicsState().Transform(matrix[0].GetFilter().GetFloat(), matrix[1].GetFilter().GetFloat(), matrix[2].GetFilter().GetFloat(), matrix[3].GetFilter().GetFloat(), matrix[4].GetFilter().GetFloat(), matrix[5].GetFilter().GetFloat());
                        float left = form.GetParentNode()[0].GetFilter().GetFloat();
                        float bottom = form.GetParentNode()[1].GetFilter().GetFloat();
                        float right = form.GetParentNode()[2].GetFilter().GetFloat();
                        float top = form.GetParentNode()[3].GetFilter().GetFloat();
                        // The four bounds entries are read as left, bottom, right, top. For
                        // example, [10, 20, 110, 70] gives width 100 and height 50 at origin (10,
                        // 20).
                        float width = right - left;
                        float height = top - bottom;
                        visitor.GetGraphicsState().SetBounds(left, bottom, width, height);
                        // Clips to those bounds and then starts a fresh path, so the bounds
                        // rectangle is not left as a pending path for the form's content.
                        visitor.GetGraphicsState().Clip();
                        visitor.GetGraphicsState().NewPath();
                        TextRunCollector collector = new TextRunCollector();
                        visitor.PushResources(form.GetResources());
                        try
                        {
                            ((IRenderSettings)collector).SetIsNested(true);
                            ((IRenderSettings)collector).Convert(visitor.GetContext(), (IPdfObject)form, form.GetResources(), visitor);
                            // Any soft mask set in the current settings while the form was drawn
                            // is removed before resources are popped and state is restored.
                            if (visitor.GetGraphicsState().GetGraphicsSettings().GetSoftMask() != null)
                            {
                                visitor.GetGraphicsState().GetGraphicsSettings().SetSoftMask(null);
                            }
                        }
                        finally
                        {
                            visitor.PopResources();
                        }
                    }

                    finally
                    {
                        visitor.GetGraphicsState().PopObjectId();
                        visitor.GetGraphicsState().RestoreState();
                    }
                }

                finally
                {
                    visitor.GetGraphicsState().EndGroup(group);
                }
            }
        }
        public override Operator CreateOperator(int index)
        {
            return new Operators.GS(index, this);
        }
        /// <summary>
        /// Expects one name operand; any other count deactivates the operator and leaves the
        /// previous name.
        /// </summary>
        public override void SetItems(List<IPdfObject> items)
        {
            if (items.Count == 1)
            {
                SetResourceName(items[0].GetItems());
                return;
            }
            isActive = false;
        }
        protected override void WriteBody(ContentWriter writer)
        {
            WriteItem(writer, GetResourceName());
        }
    }
    internal sealed class TextFieldAppearance : Forms.TextBoxField
    {
        /// <summary>
        /// Filled by LineCollector during construction through the shared list reference and read
        /// again in BuildAppearance; it is never cleared here.
        /// </summary>
        private List<TextLine> lines = new List<TextLine>();
        private TextFontInfo fontInfo;
        /// <summary>
        /// Chooses between the line-based appearance and the base class's appearance in
        /// BuildAppearance.
        /// </summary>
        private bool useLineLayout;
        /// <summary>
        /// Cap on line height applied in ComputeVerticalOffset; 0 disables the cap.
        /// </summary>
        private readonly float maxLineHeight;
        /// <summary>
        /// Visits the source layout, if any, collecting its lines. Line layout is enabled when
        /// lines were found, or when both the plain and formatted text are empty. Without a layout,
        /// useLineLayout stays false.
        /// </summary>
        public TextFieldAppearance(TextFieldSource source, Page page, Rectangle rect)
            :
            base(page, rect)
        {
            fontInfo = (object)source.GetFontInfo() as TextFontInfo;
            maxLineHeight = source.GetMaxLineHeight();
            TextFieldAppearance.LineCollector collector = new TextFieldAppearance.LineCollector(lines);
            if (source.GetLayout() != null)
            {
                source.GetLayout().Accept(collector);
                if (lines.Count != 0 || string.IsNullOrEmpty(source.GetPlainText()) && string.IsNullOrEmpty(source.GetFormattedText()))
                {
                    useLineLayout = true;
                }
            }
        }
        /// <summary>
        /// Returns the distance from the top for a block of lineCount lines. lineHeight is passed
        /// by reference, so capping it also changes the caller's value. Top alignment (any value
        /// other than Center or Bottom) returns 0. Bottom returns the free space plus the full
        /// denormalized font size, and Center returns half of each. Example: height 40, 2 lines,
        /// lineHeight 12 and no cap gives (40 - 24) / 2 = 8 plus half the font term; with
        /// maxLineHeight 10, lineHeight becomes 10 and the result is 10 plus that half.
        /// </summary>
        internal override float ComputeVerticalOffset(int lineCount, float height, ref double lineHeight)
        {
            float offset = 0f;
            float fontOffset = 0f;
            if (!maxLineHeight.Equals(0f))
            {
                if (lineHeight > maxLineHeight)
                {
                    lineHeight = maxLineHeight;
                }
            }
            float textHeight = (float)(lineCount * lineHeight);
            VerticalAlignment alignment = VerticalAlignment;
            if (alignment != VerticalAlignment.Center)
            {
                if (alignment == VerticalAlignment.Bottom)
                {
                    offset = height - textHeight;
                    if (fontInfo != null)
                    {
                        fontOffset = (float)fontInfo.GetFont().GetFontProgram().Denormalize(fontInfo.GetFontSize());
                    }
                }
            }
            else
            {
                offset = (height - textHeight) / 2f;
                if (fontInfo != null)
                {
                    fontOffset = (float)fontInfo.GetFont().GetFontProgram().Denormalize(fontInfo.GetFontSize()) / 2f;
                }
            }
            return offset + fontOffset;
        }
        /// <summary>
        /// Emits a marked-content block wrapped in a save/restore pair, with background operators
        /// followed by one BT/ET text object. Inside the text object, each collected line is drawn
        /// in its own save/restore pair. When text is null, the text object is empty.
        /// </summary>
        internal override List<Operator> BuildAppearance(Annotations.Annotation.AppearanceContext context, Annotations.Annotation annotation)
        {
            if (!useLineLayout)
            {
                return base.BuildAppearance(context, annotation);
            }
            string fontName;
            List<Operator> operators;
            IListNode fontObject;
            string resourceFontName;
            IDictionaryNode resources;
            Annotations.DefaultAppearance appearance;
            IDictionaryNode fonts;
            double offsetY;
            string text;
            Annotations.AppearanceDictionary states;
            string suffix;
            IResourceDictionary resourceDictionary;
            string normalizedText;
            IDictionaryNode formResources;
            IDictionaryNode formFonts;
            int counter;
            IBookmarkItem glyphs;
            IFontProgram fontProgram;
            PointF position;
            Rectangle rect = annotation.RotatedRect;
            appearance = DefaultAppearance;
            // An appearance string stored on the annotation's own dictionary replaces the field's
            // default appearance.
            if (annotation.GetEngineDictionary().ContainsKey(StringDecoder.Decode(-1297280001)))
            {
                appearance = new Annotations.DefaultAppearance(annotation.GetEngineDictionary()[StringDecoder.Decode(-1297280001)]);
            }
            operators = new List<Operator>();
            operators.Add(new Operators.BMC(StringDecoder.Decode(-1297279813)));
            operators.Add(new Operators.GSave());
            operators.AddRange(GetBackgroundOperators(context, annotation));
            text = Value;
            // A null Value falls back to a string stored in the field's dictionary, if present;
            // otherwise text stays null and no lines are drawn.
            if (Value == null)
            {
                if (GetEngineDictionary().ContainsKey(StringDecoder.Decode(-1297223905)))
                {
                    text = GetEngineDictionary()[StringDecoder.Decode(-1297223905)].ToStringObject().GetValue();
                }
            }
            operators.Add(new Operators.BT());
            states = annotation.States;
            _ = states[StringDecoder.Decode(-1297639635)].GetResources().Fonts;
            fontObject = null;
            fontName = appearance.FontName;
            // An empty or missing font name is replaced by a fixed default name before any lookup.
            if (string.IsNullOrEmpty(fontName))
            {
                fontName = StringDecoder.Decode(-1297725923);
            }
            resourceFontName = null;
            resources = states[StringDecoder.Decode(-1297639635)].EngineObject.GetParent()[StringDecoder.Decode(-1298003160)].GetParent();
            // The font is looked up first in the normal appearance stream's resources. A match
            // there is overridden below if the form-level resources also define the name.
            if (resources.ContainsKey(StringDecoder.Decode(-1297753338)) && resources[StringDecoder.Decode(-1297753338)].GetParent().ContainsKey(fontName))
            {
                fontObject = resources[StringDecoder.Decode(-1297753338)].GetParent()[fontName].GetDefaultColorSpace();
                resourceFontName = fontName;
            }
            // When the document's form dictionary has resources containing the font, that font
            // object is copied into the appearance resources. A font dictionary is created there
            // if it is missing.
            if (DocumentInternal.Engine.GetCatalog().GetAcroForm() != null && DocumentInternal.Engine.GetCatalog().GetAcroForm().ContainsKey(StringDecoder.Decode(-1297225491)))
            {
                formResources = DocumentInternal.Engine.GetCatalog().GetAcroForm()[StringDecoder.Decode(-1297225491)].GetParent();
                if (formResources.ContainsKey(StringDecoder.Decode(-1297753338)))
                {
                    formFonts = formResources[StringDecoder.Decode(-1297753338)].GetParent();
                    if (formFonts.ContainsKey(fontName))
                    {
                        fontObject = formFonts[fontName].GetDefaultColorSpace();
                        resourceFontName = fontName;
                        if (fontObject != null)
                        {
                            if (!resources.ContainsKey(StringDecoder.Decode(-1297753338)))
                            {
                                resources.SetItem(StringDecoder.Decode(-1297753338), new ContentStream(resources));
                            }
                            fonts = resources[StringDecoder.Decode(-1297753338)].GetParent();
                            suffix = string.Empty;
                            counter = 0;
                            // The name is kept when the existing entry refers to the same object,
                            // compared by start index. Otherwise a separator and a counter are
                            // appended until the name is unused. For example, with the name taken
                            // by a different object, the counter tries 1, 2, ... until no entry
                            // exists with that name. A missing entry exits the loop at once, with
                            // an empty suffix.
                            if (!fonts.ContainsKey(fontName) || fonts[fontName].GetDefaultColorSpace() == null || fonts[fontName].GetDefaultColorSpace().GetStartIndex() != fontObject.GetStartIndex())
                            {
                                while (fonts.ContainsKey(fontName + suffix))
                                {
                                    counter++;
                                    suffix = StringDecoder.Decode(-1297770947) + counter.ToString();
                                }
                            }
                            fontName += suffix;
                            resourceFontName = fontName;
                            // This overwrites any entry under the chosen name; when the name was
                            // kept because it referred to the same object, the same font object is
                            // written back.
                            fonts.SetItem(fontName, fontObject);
                        }
                    }
                }
            }
            resourceDictionary = PdfObjectFactory.CreateResources(states[StringDecoder.Decode(-1297639635)].EngineObject.GetParent()[StringDecoder.Decode(-1298003160)].GetParent());
            glyphs = null;
            fontProgram = null;
            if (text != null)
            {
                TextNormalizer normalizer = new TextNormalizer();
                normalizer.SetText(text);
                normalizedText = normalizer.GetNormalized();
                // Glyph lookup tries three sources in order, each only while glyphs or the
                // resource name are still null. It tries the resolved resource font first, then
                // the appearance's font name through name and system parsers, and finally a
                // fallback font.
                if (fontObject != null && resourceFontName != null)
                {
                    fontProgram = PdfObjectFactory.CreateFont(fontObject);
                    FontLoader.FindInExistingFont(AnnotationFactory.CollectCharacters(normalizedText), resourceDictionary, out glyphs, ref fontProgram, ref resourceFontName);
                }
                if (glyphs == null || resourceFontName == null)
                {
                    if (appearance != null && appearance.FontName != null)
                    {
                        FontLoader.FindFont(new IParser[] { new NameFontParser(appearance.FontName), new SystemFontParser(appearance.FontName), }, AnnotationFactory.CollectCharacters(normalizedText), resourceDictionary, FontSearchMode.Standard, true, Annotations.Annotation.UseFontSubset, out glyphs, out fontProgram, out resourceFontName);
                    }
                }
                if (glyphs == null || resourceFontName == null)
                {
                    FontLoader.FindFallbackFont(normalizedText, resourceDictionary, out glyphs, out fontProgram, out resourceFontName);
                }
                GetRectangle(true);
                foreach (TextLine line in lines)
                {
                    operators.Add(new Operators.GSave());
                    operators.Add(new Operators.SetRGBColor(ColorHelper.ToRgb(line.GetColor())));
                    operators.Add(new Operators.SelectFont(resourceFontName, (double)line.GetFontInfo().GetFontSize()));
                    double height = rect.Height;
                    position = line.GetPosition();
                    // Converts the line's top-down Y to the bottom-up space measured from the rect
                    // height. If the result is below -0.0001, the line's bounds Y is added. For
                    // example, height 20, Y 25 and bounds Y 6 give -5 + 6 = 1.
                    offsetY = height - (double)position.Y;
                    if (offsetY < -0.0001)
                    {
                        RectangleF bounds = line.GetBounds();
                        offsetY = offsetY + (double)bounds.Y;
                    }
                    position = line.GetPosition();
                    float offsetX;
                    // A zero X is replaced by 0.5, so text never starts exactly on the left edge.
                    if (position.X != 0f)
                    {
                        position = line.GetPosition();
                        offsetX = position.X;
                    }
                    else
                    {
                        offsetX = 0.5f;
                    }
                    operators.Add(new Operators.MoveTextPosition((double)offsetX, offsetY));
                    IBookmarkItem encoded;
                    // Encodes the line's text with the font program chosen above; the result is
                    // shown with -1 as the operator index.
                    fontProgram.TryGetGlyphByName(line.GetText(), out encoded, (IActivatable)null);
                    operators.Add(new Operators.ShowText(-1, new EncodedText(encoded)));
                    operators.Add(new Operators.GRestore());
                }
            }
            operators.Add(new Operators.ET());
            operators.Add(new Operators.GRestore());
            operators.Add(new Operators.EMC());
            return operators;
        }
        /// <summary>
        /// Visitor that appends every visited line, in visit order, to the list shared with the
        /// enclosing appearance.
        /// </summary>
        private sealed class LineCollector : LineVisitor
        {
            private List<TextLine> lines;
            public LineCollector(List<TextLine> lines)
            {
                this.lines = lines;
            }
            public override void Visit(TextLine line)
            {
                lines.Add(line);
            }
        }
    }
    internal sealed class IndexedOperand : PathOperandBase
    {
        /// <summary>
        /// Defaults to 1 until Parse or SetIndex changes it; the default does not set hasValue.
        /// </summary>
        internal int index = 1;
        public IndexedOperand()
        {
        }
        public override string Prefix()
        {
            return StringDecoder.Decode(-1297225271);
        }
        public int GetIndex()
        {
            return index;
        }
        public void SetIndex(int value)
        {
            index = value;
        }
        /// <summary>
        /// Only text longer than two characters is read: everything after the first two characters
        /// is parsed as an int, and hasValue is set. int.Parse throws on non-numeric text or on a
        /// value outside the int range. Shorter text changes nothing. The return value is always 0.
        /// </summary>
        public override int Parse(string text)
        {
            if (text.Length > 2)
            {
                index = int.Parse(text.Substring(2));
                hasValue = true;
            }
            return 0;
        }
        /// <summary>
        /// Passes the current index to the path state's target, whether or not it was parsed.
        /// </summary>
        public override void WriteTo(IGraphicsState3 state)
        {
            IndexTarget target = state.GetPathState().GetTarget();
            target.SetIndex(index);
        }
        /// <summary>
        /// Without a parsed value, this returns a fixed string; otherwise it returns the prefix,
        /// the index and a fixed trailing string.
        /// </summary>
        public override string ToString()
        {
            if (!hasValue)
            {
                return StringDecoder.Decode(-1297225258);
            }
            return StringDecoder.Decode(-1297225271) + index.ToString() + StringDecoder.Decode(-1297765375);
        }
    }
}
