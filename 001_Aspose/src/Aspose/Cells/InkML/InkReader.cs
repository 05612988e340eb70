/*
 * Builds an in-memory Ink object model from InkML XML by walking one forward-only XmlTextReader
 * through a set of recursive Read methods, one for each element kind. Each Read method copies the
 * element's known attributes into string fields, returns the reader to the element, and then
 * either skips a self-closing element or loops over its child elements, choosing a handler by
 * local name and skipping unknown names. Composite objects such as contexts, traces, brushes and
 * mappings are then asked to Parse their string fields. Those with a non-empty id are also stored
 * in the shared BaseInk.inkPredefinedData registry, so they can be found by id later. Top-level
 * traces, trace groups and trace views get the context resolved from the latest preceding context
 * element, while objects read under definitions get a null context.
 */
namespace Aspose.Cells.InkML
{
    using Aspose.Cells.Xml;
    using System;
    using System.Collections;

    /// <summary>
    /// Holds no instance state: every member is static, and results go either into the Ink object
    /// being filled or into the static BaseInk.inkPredefinedData registry. Because that registry is
    /// shared, loading two documents that use the same id leaves both assignments made to one key,
    /// in the order the elements were read.
    /// </summary>
    internal class InkReader
    {
        /// <summary>
        /// Reads InkML from raw bytes and swallows parse errors. The empty string passed as the
        /// first argument is not used, because a non-null byte array sends the private overload
        /// down its MemoryStream branch.
        /// </summary>
        public static Ink LoadInkML(byte[] inkByteData)
        {
            return LoadInkML("", false, inkByteData, false);
        }
        /// <summary>
        /// Reads InkML through a reader built from a string and the isFile flag, and swallows parse
        /// errors. Passing null bytes is what sends the private overload to the
        /// XmlTextReader(string, bool) constructor.
        /// </summary>
        public static Ink LoadInkML(string s, bool isFile)
        {
            return LoadInkML(s, isFile, null, false);
        }
        /// <summary>
        /// Same as the single-argument byte overload, but lets the caller ask for parse errors to
        /// be rethrown instead of returning what was built so far.
        /// </summary>
        public static Ink LoadInkML(byte[] inkByteData, bool throwExceptions)
        {
            return LoadInkML("", false, inkByteData, throwExceptions);
        }
        /// <summary>
        /// Chooses the input source from inkByteData: null means use s and isFile, anything else
        /// means read the bytes and ignore s. For example, LoadInkML(data, true) arrives here as
        /// ("", false, data, true) and reads from a MemoryStream over data. The reader is built
        /// before the try block, so an exception from either constructor reaches the caller
        /// whatever throwExceptions says.
        /// </summary>
        private static Ink LoadInkML(string s, bool isFile, byte[] inkByteData, bool throwExceptions)
        {
            XmlTextReader rdr = null;
            if (inkByteData == null)
            {
                rdr = new XmlTextReader(s, isFile);
            }
            else
            {
                // The stream wraps the caller's array; the array is read through this stream while
                // parsing runs.
                System.IO.MemoryStream inputStream = new System.IO.MemoryStream(inkByteData);
                rdr = new XmlTextReader(inputStream);
            }
            // Stays null only if no reader exists; once parsing starts it refers to the Ink being
            // filled, so the catch block can return a partly built model.
            Ink inkml = null;
            // Everything below, including all the nested Read methods and the Parse calls they
            // make, runs inside this one try, so a failure at any depth ends the whole load.
            try
            {
                if (rdr != null)
                {
                    inkml = new Ink();
                    ReadInk(rdr, inkml);
                }
                return inkml;
            }
            catch (Exception)
            {
                // With throwExceptions false the error is swallowed and the caller gets whatever
                // Ink was filled before the failure: for example, the traces read before a bad
                // element remain in TraceList. Entries already written to
                // BaseInk.inkPredefinedData also remain.
                if (throwExceptions)
                {
                    throw;
                }
                return inkml;
            }
        }

        private static void ReadInk(XmlTextReader rdr, Ink inkml)
        {
            // Moves past any prolog to the first content node, so the root check below sees the
            // document element.
            rdr.MoveToContent();
            // A root element not named ink leaves the Ink object empty rather than raising an
            // error, so the caller still receives a non-null Ink with no content.
            if (rdr.LocalName != "ink")
            {
                return;
            }
            // Only documentID is taken from the root; any other root attribute is passed over by
            // the switch.
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "documentID":
                            inkml._documentID = rdr.GetStringValue();
                            break;
                    }
                }
                // Returns the reader from the last attribute to the ink element itself; without it
                // IsEmptyElement and Read below would act on an attribute node.
                rdr.MoveToElement();
            }
            // A self-closing ink element has no children, so it is skipped and the Ink keeps only
            // its documentID.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                // The starting context for top-level content. Any trace, traceGroup or traceView
                // that appears before the first context element is built against this one.
                InkContext context = new InkContext(false);
                // Steps past the ink start tag so that PalXmlUtil.MoveToNextElement walks the
                // root's children; each handler below must leave the reader past the element it
                // handled so the loop can advance.
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "definitions":
                            // A new InkDefinitions is created for every definitions element, so if
                            // there are several, the Definition property is assigned once per
                            // element and ends up holding the last one read.
                            inkml.Definition = new InkDefinitions();
                            ReadDefinitions(rdr, inkml.Definition);
                            break;
                        case "context":
                            // The new context is given the current one, so references it leaves
                            // unset can be taken from the context in force before it.
                            InkContext newchild = new InkContext(context);
                            ReadContext(rdr, newchild);
                            inkml.ContextList.Add(newchild);
                            // The resolved form of the new context becomes current for every later
                            // sibling. For example, with the sequence context A, trace T1, context
                            // B, trace T2, T1 is built against A resolved and T2 against B
                            // resolved, where B was itself built on A.
                            context = newchild.GetResolvedContext();
                            break;
                        case "traceGroup":
                            // Top-level groups, views and traces are given the current context at
                            // construction, which is why this case and the trace case depend on
                            // the order of context elements above them.
                            InkTraceGroup traceGroup = new InkTraceGroup(context);
                            ReadTraceGroup(rdr, traceGroup);
                            inkml.TraceGroupList.Add(traceGroup);
                            break;
                        case "traceView":
                            InkTraceView traceView = new InkTraceView(context);
                            ReadTraceView(rdr, traceView);
                            inkml.TraceViewList.Add(traceView);
                            break;
                        case "annotation":
                            // Annotations take no context; only their attributes are kept, since
                            // ReadAnnotation skips the body.
                            InkAnnotation annotation = new InkAnnotation();
                            ReadAnnotation(rdr, annotation);
                            inkml.AnnotationList.Add(annotation);
                            break;
                        case "annotationXML":
                            InkAnnotationXML annotationXml = new InkAnnotationXML();
                            ReadAannotationXML(rdr, annotationXml);
                            inkml.AnnotationXMLList.Add(annotationXml);
                            break;
                        case "trace":
                            InkTrace newtrace = new InkTrace(context);
                            ReadTrace(rdr, newtrace);
                            inkml.TraceList.Add(newtrace);
                            break;
                        // Any other child of ink is skipped whole, including its descendants, so
                        // unknown elements cannot confuse the loop.
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the definition tables, one table per element kind, each keyed by the element's _id
        /// as read from its attributes. An element with no id attribute is stored under whatever
        /// _id its constructor set. Each object read here is also put in BaseInk.inkPredefinedData
        /// by its own Read method when its id is non-empty, so a definition is reachable from both
        /// places.
        /// </summary>
        private static void ReadDefinitions(XmlTextReader rdr, InkDefinitions inkDefinitions)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "brush":
                            // Definitions are built with a null context, unlike top-level objects,
                            // so they do not pick up the context currently in force in the
                            // document.
                            InkBrush inkBrush = new InkBrush(null);
                            ReadBrush(rdr, inkBrush);
                            // The key is taken after ReadBrush returns, because the id is only
                            // known once the attributes have been read.
                            inkDefinitions.BrushList[inkBrush._id] = inkBrush;
                            break;
                        case "canvas":
                            InkCanvas inkCanvas = new InkCanvas(null);
                            ReadCanvas(rdr, inkCanvas);
                            inkDefinitions.CanvasList[inkCanvas._id] = inkCanvas;
                            break;
                        case "canvasTransform":
                            InkCanvasTransform inkCanvasTransform = new InkCanvasTransform(null);
                            ReadCanvasTransform(rdr, inkCanvasTransform);
                            inkDefinitions.CanvasTransformList[inkCanvasTransform._id] = inkCanvasTransform;
                            break;
                        case "context":
                            // A context defined here is read with the same ReadContext used for
                            // top-level contexts, but it is only stored in the table and does not
                            // change the current context in ReadInk.
                            InkContext inkContext = new InkContext(null);
                            ReadContext(rdr, inkContext);
                            inkDefinitions.ContextList[inkContext._id] = inkContext;
                            break;
                        case "inkSource":
                            InkSource inkSource = new InkSource(null);
                            ReadInkSource(rdr, inkSource);
                            inkDefinitions.SourceList[inkSource._id] = inkSource;
                            break;
                        case "mapping":
                            InkMapping inkMapping = new InkMapping(null);
                            ReadMapping(rdr, inkMapping);
                            inkDefinitions.MappingList[inkMapping._id] = inkMapping;
                            break;
                        case "timestamp":
                            InkTimestamp inkTimestamp = new InkTimestamp(null);
                            ReadTimestamp(rdr, inkTimestamp);
                            inkDefinitions.TimestampList[inkTimestamp._id] = inkTimestamp;
                            break;
                        case "trace":
                            // Traces in definitions are stored by id; a self-closing one returns
                            // from ReadTrace without being parsed.
                            InkTrace inkTrace = new InkTrace(null);
                            ReadTrace(rdr, inkTrace);
                            inkDefinitions.TraceList[inkTrace._id] = inkTrace;
                            break;
                        case "traceFormat":
                            InkTraceFormat inkTraceFormat = new InkTraceFormat(null);
                            ReadTraceFormat(rdr, inkTraceFormat);
                            inkDefinitions.TraceFormatList[inkTraceFormat._id] = inkTraceFormat;
                            break;
                        case "traceGroup":
                            InkTraceGroup inkTraceGroup = new InkTraceGroup(null);
                            ReadTraceGroup(rdr, inkTraceGroup);
                            inkDefinitions.TraceGroupList[inkTraceGroup._id] = inkTraceGroup;
                            break;
                        case "traceView":
                            InkTraceView inkTraceView = new InkTraceView(null);
                            ReadTraceView(rdr, inkTraceView);
                            inkDefinitions.TraceViewList[inkTraceView._id] = inkTraceView;
                            break;
                        // Elements not listed are skipped whole, so an unexpected element name
                        // inside definitions is ignored rather than causing a failure.
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a context element: its reference attributes first, then any inline canvas,
        /// canvasTransform, traceFormat, inkSource, brush or timestamp children. The inline
        /// children are built against the context as resolved from the attributes alone, so what
        /// they inherit comes from the referenced objects and the parent context, not from sibling
        /// inline children.
        /// </summary>
        private static void ReadContext(XmlTextReader rdr, InkContext inkContext)
        {
            // Each reference attribute is kept as a raw string; resolving it against earlier ids
            // is left to GetResolvedContext and Parse.
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkContext._id = rdr.GetStringValue();
                            break;
                        case "contextRef":
                            inkContext._contextRef = rdr.GetStringValue();
                            break;
                        case "canvasRef":
                            inkContext._canvasRef = rdr.GetStringValue();
                            break;
                        case "canvasTransformRef":
                            inkContext._canvasTransformRef = rdr.GetStringValue();
                            break;
                        case "traceFormatRef":
                            inkContext._traceFormatRef = rdr.GetStringValue();
                            break;
                        case "inkSourceRef":
                            inkContext._inkSourceRef = rdr.GetStringValue();
                            break;
                        case "brushRef":
                            inkContext._brushRef = rdr.GetStringValue();
                            break;
                        case "timestampRef":
                            inkContext._timestampRef = rdr.GetStringValue();
                            break;
                    }
                }
                // Puts the reader back on the context element after the attribute walk so the
                // empty check and Read apply to the element.
                rdr.MoveToElement();
            }
            // A self-closing context is skipped without Parse and without being added to the
            // registry; callers may still resolve it, as ReadInk does.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                // Resolved once, after the attributes are in place and before any child is read,
                // so every inline child below sees the same snapshot.
                InkContext inkContext2 = inkContext.GetResolvedContext();
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "canvas":
                            {
                                // Each inline child replaces the matching property; if a kind
                                // appears twice, the property is assigned twice and ends up with
                                // the later element.
                                inkContext.Canvas = new InkCanvas(inkContext2);
                                ReadCanvas(rdr, inkContext.Canvas);
                                break;
                            }
                        case "canvasTransform":
                            {
                                inkContext.CanvasTransform = new InkCanvasTransform(inkContext2);
                                ReadCanvasTransform(rdr, inkContext.CanvasTransform);
                                break;
                            }
                        case "traceFormat":
                            {
                                inkContext.TraceFormat = new InkTraceFormat(inkContext2);
                                ReadTraceFormat(rdr, inkContext.TraceFormat);
                                break;
                            }
                        case "inkSource":
                            {
                                inkContext.Source = new InkSource(inkContext2);
                                ReadInkSource(rdr, inkContext.Source);
                                break;
                            }
                        case "brush":
                            {
                                inkContext.Brush = new InkBrush(inkContext2);
                                ReadBrush(rdr, inkContext.Brush);
                                break;
                            }
                        case "timestamp":
                            {
                                inkContext.Timestamp = new InkTimestamp(inkContext2);
                                ReadTimestamp(rdr, inkContext.Timestamp);
                                break;
                            }
                        default:
                            {
                                rdr.Skip();
                                break;
                            }
                    }

                }

                // Parse runs only after all inline children are attached, so it sees both the
                // reference strings and the inline objects.
                inkContext.Parse();
                // Registration happens after the children have been read, so an inline child with
                // its own id is added to the registry before the context that contains it.
                if (inkContext._id != "")
                {
                    BaseInk.inkPredefinedData[inkContext._id] = inkContext;
                }
            }
        }

        /// <summary>
        /// Reads a traceGroup, recursing into nested groups. Nested traces, groups and views are
        /// created with parameterless constructors, so unlike top-level ones they are not handed
        /// the current context by this code.
        /// </summary>
        private static void ReadTraceGroup(XmlTextReader rdr, InkTraceGroup inkTraceGroup)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkTraceGroup._id = rdr.GetStringValue();
                            break;
                        case "contextRef":
                            inkTraceGroup._contextRef = rdr.GetStringValue();
                            break;
                        case "brushRef":
                            inkTraceGroup._brushRef = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "trace":
                            InkTrace trace = new InkTrace();
                            ReadTrace(rdr, trace);
                            inkTraceGroup.TraceList.Add(trace);
                            break;
                        case "traceGroup":
                            InkTraceGroup traceGroup = new InkTraceGroup();
                            // Recursion follows the XML nesting depth, so each nested group is
                            // read, parsed and registered before the group that contains it.
                            ReadTraceGroup(rdr, traceGroup);
                            inkTraceGroup.TraceGroupList.Add(traceGroup);
                            break;
                        case "traceView":
                            InkTraceView traceView = new InkTraceView();
                            ReadTraceView(rdr, traceView);
                            inkTraceGroup.TraceViewList.Add(traceView);
                            break;
                        case "annotation":
                            InkAnnotation annotation = new InkAnnotation();
                            ReadAnnotation(rdr, annotation);
                            inkTraceGroup.AnnotationList.Add(annotation);
                            break;
                        case "annotationXML":
                            InkAnnotationXML annotationXML = new InkAnnotationXML();
                            // Children of annotationXML are skipped by its reader; only its type,
                            // encoding and href attributes are kept on the group's list entry.
                            ReadAannotationXML(rdr, annotationXML);
                            inkTraceGroup.AnnotationXMLList.Add(annotationXML);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
                // Parse is called only for a group with content; a self-closing traceGroup is
                // skipped without Parse or registration.
                inkTraceGroup.Parse();
                if (inkTraceGroup._id != "")
                {
                    InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                    string id = inkTraceGroup._id;
                    inkpredefinedData[id] = inkTraceGroup;
                }
            }
        }

        /// <summary>
        /// Reads the id, traceDataRef, from and to attributes of a traceView as raw strings; no
        /// child elements are handled here.
        /// </summary>
        private static void ReadTraceView(XmlTextReader rdr, InkTraceView inkTraceView)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkTraceView._id = rdr.GetStringValue();
                            break;
                        case "traceDataRef":
                            inkTraceView._traceDataRef = rdr.GetStringValue();
                            break;
                        case "from":
                            inkTraceView._from = rdr.GetStringValue();
                            break;
                        case "to":
                            inkTraceView._to = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            // A view is parsed and registered whether or not it is self-closing.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            // Parse sees only the attribute strings copied above, since nothing else is read for a
            // view.
            inkTraceView.Parse();
            if (inkTraceView._id != "")
            {
                InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;

                string id = inkTraceView._id;
                inkpredefinedData[id] = inkTraceView;
            }
        }

        /// <summary>
        /// Keeps only the type and encoding attributes of an annotation; its text or child content
        /// is never stored.
        /// </summary>
        private static void ReadAnnotation(XmlTextReader rdr, InkAnnotation inkAnnotation)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "type":
                            inkAnnotation._type = rdr.GetStringValue();
                            break;
                        case "encoding":
                            inkAnnotation._encoding = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                // Both branches skip, so with or without content the reader ends up past the
                // annotation element.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Keeps the type, encoding and href attributes of an annotationXML element and skips every
        /// child element inside it.
        /// </summary>
        private static void ReadAannotationXML(XmlTextReader rdr, InkAnnotationXML inkAnnotationListXML)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "type":
                            inkAnnotationListXML._type = rdr.GetStringValue();
                            break;
                        case "encoding":
                            inkAnnotationListXML._encoding = rdr.GetStringValue();
                            break;
                        case "href":
                            inkAnnotationListXML._href = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                // Steps into the element so the loop can skip each child element in turn.
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads a trace: attributes as raw strings, then the element's text as the trace data,
        /// then Parse. Continuation, priorRef, duration and timeOffset are stored unconverted; any
        /// conversion is left to Parse.
        /// </summary>
        private static void ReadTrace(XmlTextReader rdr, InkTrace inkTrace)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkTrace._id = rdr.GetStringValue();
                            break;
                        case "type":
                            inkTrace._type = rdr.GetStringValue();
                            break;
                        case "continuation":
                            inkTrace._continuation = rdr.GetStringValue();
                            break;
                        case "priorRef":
                            inkTrace._priorRef = rdr.GetStringValue();
                            break;
                        case "contextRef":
                            inkTrace._contextRef = rdr.GetStringValue();
                            break;
                        case "brushRef":
                            inkTrace._brushRef = rdr.GetStringValue();
                            break;
                        case "duration":
                            inkTrace._duration = rdr.GetStringValue();
                            break;
                        case "timeOffset":
                            inkTrace._timeOffset = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            // A self-closing trace returns here, so it has no contents and is neither parsed nor
            // added to the registry even if it has an id.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            // The element's text becomes the trace data; reading it this way also moves the reader
            // past the trace, so the caller's loop does not call Skip for it.
            inkTrace._contents = rdr.ReadStringElement();
            // Parse runs after the contents are set, so it can use both the data text and the
            // context passed to the constructor.
            inkTrace.Parse();
            if (inkTrace._id != "")
            {
                BaseInk.inkPredefinedData[inkTrace._id] = inkTrace;
            }
        }

        /// <summary>
        /// Reads an inkSource: descriptive attributes, then traceFormat, sampleRate, activeArea and
        /// channelProperties children. Latency and sourceProperty children are skipped without
        /// being stored.
        /// </summary>
        private static void ReadInkSource(XmlTextReader rdr, InkSource inkSource)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkSource._id = rdr.GetStringValue();
                            break;
                        case "manufacturer":
                            inkSource._manufacturer = rdr.GetStringValue();
                            break;
                        case "model":
                            inkSource._model = rdr.GetStringValue();
                            break;
                        case "serialNo":
                            inkSource._serialNo = rdr.GetStringValue();
                            break;
                        case "specificationRef":
                            inkSource._specificationRef = rdr.GetStringValue();
                            break;
                        case "description":
                            inkSource._description = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "traceFormat":
                            // The nested trace format is built against the source's own resolved
                            // context, as it stands when this child is reached in the element
                            // order.
                            inkSource.TraceFormat = new InkTraceFormat(inkSource.GetResolvedContext());
                            ReadTraceFormat(rdr, inkSource.TraceFormat);
                            break;
                        case "sampleRate":
                            inkSource.SampleRate = new InkSampleRate();
                            ReadSampleRate(rdr, inkSource.SampleRate);
                            break;
                        case "latency":
                            rdr.Skip();
                            break;
                        case "activeArea":
                            inkSource.ActiveArea = new InkActiveArea();
                            ReadActiveArea(rdr, inkSource.ActiveArea);
                            break;
                        case "sourceProperty":
                            rdr.Skip();
                            break;
                        case "channelProperties":
                            // Channel properties are appended to the list the source already
                            // holds; nothing here clears it, so repeated channelProperties
                            // elements add to one list.
                            ReadChannelProperties(rdr, inkSource.ChannelProperties);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
                // Parse and registration run only for a source with content, after all its
                // children are attached.
                inkSource.Parse();
                if (inkSource._id != "")
                {
                    BaseInk.inkPredefinedData[inkSource._id] = inkSource;
                }
            }
        }

        /// <summary>
        /// Reads a traceFormat: only the id attribute, then channel children in document order and
        /// any intermittentChannels block. Channel order in ChannelList follows the XML, which
        /// matters if later code matches trace values to channels by position.
        /// </summary>
        private static void ReadTraceFormat(XmlTextReader rdr, InkTraceFormat inkTraceFormat)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkTraceFormat._id = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "channel":
                            InkChannel inkChannel = new InkChannel();
                            ReadChannel(rdr, inkChannel);
                            inkTraceFormat.ChannelList.Add(inkChannel);
                            break;
                        case "intermittentChannels":
                            // Intermittent channels go to a separate list passed in from the
                            // format, so regular and intermittent channels are not mixed in
                            // ChannelList.
                            ReadIntermittentChannels(rdr, inkTraceFormat.IntermittentChannels);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
                // Parse runs after both channel lists are filled, so it sees the complete channel
                // set.
                inkTraceFormat.Parse();
                if (inkTraceFormat._id != "")

                {
                    InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                    string id = inkTraceFormat._id;
                    inkpredefinedData[id] = inkTraceFormat;
                }
            }
        }

        /// <summary>
        /// Collects each channelProperty child into the given list in document order; other
        /// children are skipped.
        /// </summary>
        private static void ReadChannelProperties(XmlTextReader rdr, ArrayList inkChannelProperties)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "channelProperty":
                            InkChannelProperty inkChannelProperty = new InkChannelProperty();
                            ReadChannelProperty(rdr, inkChannelProperty);
                            inkChannelProperties.Add(inkChannelProperty);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the channel, name, value and units attributes of one channelProperty as raw
        /// strings, without checking that the named channel exists.
        /// </summary>
        private static void ReadChannelProperty(XmlTextReader rdr, InkChannelProperty inkChannelProperty)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "channel":
                            inkChannelProperty._channel = rdr.GetStringValue();
                            break;
                        case "name":
                            inkChannelProperty._name = rdr.GetStringValue();
                            break;
                        case "value":
                            inkChannelProperty._value = rdr.GetStringValue();
                            break;
                        case "units":
                            inkChannelProperty._units = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            // Only a self-closing element is skipped here; the attribute strings are all this
            // reader keeps.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads a brush: its id and brushRef, then properties, annotations and annotationXML
        /// children, followed by Parse and registration for a brush with content.
        /// </summary>
        private static void ReadBrush(XmlTextReader rdr, InkBrush brush)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            brush._id = rdr.GetStringValue();
                            break;
                        case "brushRef":
                            brush._brushRef = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "brushProperty":
                            InkBrushProperty inkBrushProperty = new InkBrushProperty();
                            ReadBrushProperty(rdr, inkBrushProperty);
                            // Properties are stored by their name attribute, which is only known
                            // after ReadBrushProperty returns, so two properties with the same
                            // name go to the same key.
                            brush.inkBrushPropertyMap[inkBrushProperty._name] = inkBrushProperty;
                            break;
                        case "annotation":
                            InkAnnotation inkAnnotation = new InkAnnotation();
                            ReadAnnotation(rdr, inkAnnotation);
                            brush.AnnotationList.Add(inkAnnotation);
                            break;
                        case "annotationXML":
                            InkAnnotationXML inkAnnotationXML = new InkAnnotationXML();
                            ReadAannotationXML(rdr, inkAnnotationXML);
                            brush.AnnotationXMLList.Add(inkAnnotationXML);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }

                // Parse runs once all properties are in the map, so it can look them up by name.
                brush.Parse();
                if (brush._id != "")

                {
                    InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                    string id = brush._id;
                    inkpredefinedData[id] = brush;
                }
            }
        }

        /// <summary>
        /// Keeps the name, value and units attributes of one brushProperty; the name later serves
        /// as its key in the brush.
        /// </summary>
        private static void ReadBrushProperty(XmlTextReader rdr, InkBrushProperty inkBrushProperty)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "name":
                            inkBrushProperty._name = rdr.GetStringValue();
                            break;
                        case "value":
                            inkBrushProperty._value = rdr.GetStringValue();
                            break;
                        case "units":
                            inkBrushProperty._units = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads a canvas: its id and traceFormatRef attributes and an optional inline traceFormat
        /// child.
        /// </summary>
        private static void ReadCanvas(XmlTextReader rdr, InkCanvas inkCanvas)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkCanvas._id = rdr.GetStringValue();
                            break;
                        case "traceFormatRef":
                            inkCanvas._traceFormatRef = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "traceFormat":
                            // The inline trace format is built with the parameterless constructor,
                            // so no context is passed to it here.
                            inkCanvas.TraceFormat = new InkTraceFormat();
                            ReadTraceFormat(rdr, inkCanvas.TraceFormat);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
                // As with the other composite readers, Parse and registration run only when the
                // canvas element has content.
                inkCanvas.Parse();
                if (inkCanvas._id != "")
                {
                    InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                    string id = inkCanvas._id;
                    inkpredefinedData[id] = inkCanvas;
                }
            }
        }

        /// <summary>
        /// Reads a canvasTransform: its id and invertible attributes and any mapping children.
        /// </summary>
        private static void ReadCanvasTransform(XmlTextReader rdr, InkCanvasTransform inkCanvasTransform)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkCanvasTransform._id = rdr.GetStringValue();
                            break;
                        case "invertible":
                            inkCanvasTransform._invertible = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "mapping":
                            // Each mapping child replaces the Mapping property, so with more than
                            // one, the property ends up holding the last one read.
                            inkCanvasTransform.Mapping = new InkMapping();
                            ReadMapping(rdr, inkCanvasTransform.Mapping);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
                // The invertible value is still the raw attribute string when Parse is called.
                inkCanvasTransform.Parse();
                if (inkCanvasTransform._id != "")

                {
                    InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                    string id = inkCanvasTransform._id;
                    inkpredefinedData[id] = inkCanvasTransform;
                }
            }
        }

        /// <summary>
        /// Reads a mapping: its id, type and mappingRef attributes, then bind, table, affine and
        /// nested mapping children. Math children are skipped, so their content is not kept.
        /// </summary>
        private static void ReadMapping(XmlTextReader rdr, InkMapping inkMapping)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkMapping._id = rdr.GetStringValue();
                            break;
                        case "type":
                            inkMapping._type = rdr.GetStringValue();
                            break;
                        case "mappingRef":
                            inkMapping._mappingRef = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "bind":
                            InkBind inkBind = new InkBind();
                            ReadBind(rdr, inkBind);
                            // Bind entries go to bindList in document order.
                            inkMapping.bindList.Add(inkBind);
                            break;
                        case "table":
                            // Table and Affine are single properties; a repeated table or affine
                            // element replaces the earlier one.
                            inkMapping.Table = new InkTable();
                            ReadTable(rdr, inkMapping.Table);
                            break;
                        case "affine":
                            inkMapping.Affine = new InkAffine();
                            ReadAffine(rdr, inkMapping.Affine);
                            break;
                        case "math":
                            rdr.Skip();
                            break;
                        case "mapping":
                            // A nested mapping is read recursively and appended to the same
                            // bindList as the bind entries, so that list can hold both InkBind and
                            // InkMapping objects.
                            InkMapping inkMapping1 = new InkMapping();
                            ReadMapping(rdr, inkMapping1);
                            inkMapping.bindList.Add(inkMapping1);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
                // Parse sees the attribute strings plus whatever binds, table, affine and nested
                // mappings were attached above.
                inkMapping.Parse();
                if (inkMapping._id != "")
                {
                    InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                    string id = inkMapping._id;
                    inkpredefinedData[id] = inkMapping;
                }
            }
        }

        /// <summary>
        /// Keeps the source, target, column and variable attributes of a bind as raw strings.
        /// </summary>
        private static void ReadBind(XmlTextReader rdr, InkBind inkBind)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "source":
                            inkBind._source = rdr.GetStringValue();
                            break;
                        case "target":
                            inkBind._target = rdr.GetStringValue();
                            break;
                        case "column":
                            inkBind._column = rdr.GetStringValue();
                            break;
                        case "variable":
                            inkBind._variable = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
        }

        /// <summary>
        /// Keeps only the id, apply and interpolation attributes of a table; its body is skipped.
        /// </summary>
        private static void ReadTable(XmlTextReader rdr, InkTable inkTable)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkTable._id = rdr.GetStringValue();
                            break;
                        case "apply":
                            inkTable._apply = rdr.GetStringValue();
                            break;
                        case "interpolation":
                            inkTable._interpolation = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                // Skipping a non-empty table discards its text, so the InkTable holds only the
                // three attribute strings.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Keeps only the id attribute of an affine element; it is neither parsed nor registered
        /// here.
        /// </summary>
        private static void ReadAffine(XmlTextReader rdr, InkAffine inkAffine)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkAffine._id = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
        }

        /// <summary>
        /// Reads a timestamp's id, time, timestampRef, timeString and timeOffset attributes as raw
        /// strings, then parses and registers it.
        /// </summary>
        private static void ReadTimestamp(XmlTextReader rdr, InkTimestamp inkTimestamp)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkTimestamp._id = rdr.GetStringValue();
                            break;
                        case "time":
                            inkTimestamp._time = rdr.GetStringValue();
                            break;
                        case "timestampRef":
                            inkTimestamp._timestampRef = rdr.GetStringValue();
                            break;
                        case "timeString":
                            inkTimestamp._timeString = rdr.GetStringValue();
                            break;
                        case "timeOffset":
                            inkTimestamp._timeOffset = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            // A timestamp is parsed and registered whether or not it is self-closing.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            // Parse relies only on the attribute strings, since no child content of a timestamp is
            // read.
            inkTimestamp.Parse();
            if (inkTimestamp._id != "")
            {
                InkPredefinedData inkpredefinedData = BaseInk.inkPredefinedData;
                string id = inkTimestamp._id;
                inkpredefinedData[id] = inkTimestamp;
            }
        }

        /// <summary>
        /// Reads a channel: nine attributes kept as raw strings, plus an optional nested mapping
        /// child. The channel is neither parsed nor registered here; that is left to whatever owns
        /// its trace format.
        /// </summary>
        private static void ReadChannel(XmlTextReader rdr, InkChannel inkChannel)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            inkChannel._id = rdr.GetStringValue();
                            break;
                        case "name":
                            inkChannel._name = rdr.GetStringValue();
                            break;
                        case "type":
                            inkChannel._type = rdr.GetStringValue();
                            break;
                        case "default":
                            inkChannel._default = rdr.GetStringValue();
                            break;
                        case "min":
                            inkChannel._min = rdr.GetStringValue();
                            break;
                        case "max":
                            inkChannel._max = rdr.GetStringValue();
                            break;
                        case "orientation":
                            inkChannel._orientation = rdr.GetStringValue();
                            break;
                        case "respectTo":
                            inkChannel._respectTo = rdr.GetStringValue();
                            break;
                        case "units":
                            inkChannel._units = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "mapping":
                            // Each mapping child replaces the field, so only the last one read
                            // remains on the channel.
                            inkChannel.inkMapping = new InkMapping();
                            ReadMapping(rdr, inkChannel.inkMapping);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects each channel child of intermittentChannels into the given list in document
        /// order, reading each with the same ReadChannel used for regular channels.
        /// </summary>
        private static void ReadIntermittentChannels(XmlTextReader rdr, ArrayList inkIntermittentChannels)
        {
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
            else
            {
                rdr.Read();
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    switch (rdr.LocalName)
                    {
                        case "channel":
                            InkChannel inkChannel = new InkChannel();
                            ReadChannel(rdr, inkChannel);
                            inkIntermittentChannels.Add(inkChannel);
                            break;
                        default:
                            rdr.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the uniform and value attributes of sampleRate as raw strings; no number
        /// conversion happens here.
        /// </summary>
        private static void ReadSampleRate(XmlTextReader rdr, InkSampleRate inkSampleRate)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "uniform":
                            inkSampleRate._uniform = rdr.GetStringValue();
                            break;
                        case "value":
                            inkSampleRate._value = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
        }

        /// <summary>
        /// Keeps the size, height, width and units attributes of activeArea as raw strings, with no
        /// check that height and width agree with size.
        /// </summary>
        private static void ReadActiveArea(XmlTextReader rdr, InkActiveArea inkActiveArea)
        {
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "size":
                            inkActiveArea._size = rdr.GetStringValue();
                            break;
                        case "height":
                            inkActiveArea._height = rdr.GetStringValue();
                            break;
                        case "width":
                            inkActiveArea._width = rdr.GetStringValue();
                            break;
                        case "units":
                            inkActiveArea._units = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
            }
        }
    }
}
