/*
 * Holds the elements of an InkML document as plain field bags. BaseInk gives each element a type
 * tag, a parse-once flag and at most one resolved InkContext. A constructor given a context copies
 * it into a fresh InkContext, while the type-only constructors add none, so GetResolvedContext
 * then returns null. A brush can refer to another brush by "#name" through the static
 * inkPredefinedData table; InkBrush.Parse parses the referenced brush first and then lays its own
 * properties on top. The OverrideInfo overrides copy fields only from an element of their own type
 * and do nothing for any other input.
 */
namespace Aspose.Cells.InkML
{
    using System.Collections;

    internal class BaseInk
    {
        /// <summary>
        /// Gets at most one entry, and only from the context-taking constructor; GetResolvedContext
        /// reads index 0.
        /// </summary>
        private ArrayList _fullyResolvedContext = new ArrayList();
          
        /// <summary>
        /// Set by Parse so that a second call returns at once; InkBrush.Parse relies on this when
        /// it reaches a base brush that has already been parsed.
        /// </summary>
        internal bool _isParsed = false;
        /// <summary>
        /// Each OverrideInfo override shown here checks this tag before casting, so passing an
        /// element of another kind does nothing instead of failing the cast.
        /// </summary>
        internal InkElementType _inkType = InkElementType.Unknown;
        /// <summary>
        /// Static, so every element shares it. It maps a referenced name, without its leading '#',
        /// to the element with that name, and InkBrush.Parse casts the entry it looks up to
        /// InkBrush.
        /// </summary>
        internal static System.Collections.Hashtable inkPredefinedData = new Hashtable();

        internal BaseInk(InkElementType type)
        {
            _inkType = type;
        }

        internal BaseInk(InkElementType type, InkContext curContext)
        {            
            _inkType = type;
            // A new context is made in both branches, so the list never holds curContext itself;
            // with no caller context the element keeps the defaults of InkContext(false).
            InkContext context = new InkContext(false);
            if (curContext == null)
            {
                //assign default values to fully resolved context
                _fullyResolvedContext.Add(context);
            }
            else
            {
                context.OverrideInfo(curContext);
                _fullyResolvedContext.Add(context);
            }
        }

        internal virtual void Parse()
        {
            // The base version only sets the flag; subclasses without their own parsing inherit
            // this.
            if (_isParsed) return;
            _isParsed = true;
        }

        /// <summary>
        /// Does nothing by default. InkBrush, InkBrushProperty, InkChannel and InkChannelProperty
        /// override it to copy fields from an element of their own type.
        /// </summary>
        internal virtual void OverrideInfo(BaseInk baseInk) { }

        /// <summary>
        /// Turns a reference into an inkPredefinedData key: "#b1" gives "b1", "b1" stays "b1", and
        /// null or empty gives an empty string. Only one leading '#' is removed.
        /// </summary>
        internal static string GetRefName(string strRef)
        {
            if (string.IsNullOrEmpty(strRef))
            {
                return "";
            }

            if (strRef.StartsWith("#"))
            {
                return strRef.Substring(1);
            }

            return strRef;
        }

        /// <summary>
        /// Returns null for elements built with a type-only constructor, because only the
        /// context-taking constructor adds an entry.
        /// </summary>
        internal InkContext GetResolvedContext()
        {
            if (_fullyResolvedContext.Count == 0) return null;
            return (InkContext)_fullyResolvedContext[0];
        }
    }

    //InkML element classes
    internal class Ink : BaseInk
    {
        internal InkDefinitions   Definition;

        internal string _documentID = "";
        

        /// <summary>
        /// Untyped ArrayLists: entries come back as object and must be cast when read.
        /// </summary>
        internal ArrayList ContextList = new ArrayList();
        internal ArrayList TraceList = new ArrayList();
        internal ArrayList TraceGroupList = new ArrayList();
        internal ArrayList TraceViewList = new ArrayList();
        internal ArrayList AnnotationList = new ArrayList();
        internal ArrayList AnnotationXMLList = new ArrayList();

        internal Ink() : base(InkElementType.Ink) { }

        internal Ink(InkContext curContext):base(InkElementType.Ink,curContext){}
    }

    internal class InkActiveArea : BaseInk
    {
        internal string _size = "unknown";
        internal string _height = "unknown";
        /// <summary>
        /// The numeric height and width start at 0 and are separate fields; nothing here links them
        /// to the string attributes.
        /// </summary>
        internal double _heightValue = 0;
        internal string _width = "unknown";
        internal double _widthValue = 0;
        internal string _units = "unknown";

        internal InkActiveArea() : base(InkElementType.ActiveArea) { }

        internal InkActiveArea(InkContext curContext) : base(InkElementType.ActiveArea,curContext) { }
    }

    internal class InkAffine
    {
        internal string _id = "";
    }

    internal class InkAnnotation
    {
        internal string _type = "";
        internal string _encoding = "" ;
    }

    internal class InkAnnotationXML : InkAnnotation
    {
        internal string _href = "" ;
    }

    internal class InkBind
    {
        internal string _source = "";
        internal string _target = "" ;
        internal string _column = "" ;
        internal string _variable = "" ;
    }

    internal class InkBrush : BaseInk
    {
        internal string _id = "";
        /// <summary>
        /// Keeps the "#DefaultBrush" sentinel unless the brush refers to another brush. Parse
        /// compares against this exact string to decide whether to inherit.
        /// </summary>
        internal string _brushRef = "#DefaultBrush";

        /// <summary>
        /// Keyed by property _name, so storing under an existing name replaces the old entry. This
        /// is how a brush's own properties win over inherited ones.
        /// </summary>
        internal Hashtable inkBrushPropertyMap = new Hashtable();

        internal ArrayList AnnotationList = new ArrayList();
        internal ArrayList AnnotationXMLList = new ArrayList();

        internal InkBrush() : base(InkElementType.Brush) { }

        internal InkBrush(InkContext curContext) : base(InkElementType.Brush,curContext) { }

        internal override void Parse()
        {
            if (_isParsed) return;
            // Requires a brush built with a context, because fullContext is used at once and
            // GetResolvedContext returns null otherwise.
            InkContext fullContext = GetResolvedContext();

            // The context's brush is created on first use; it receives the merged properties, not
            // this element.
            if (fullContext.Brush == null)
            {
                fullContext.Brush = new InkBrush();
            }

            if (_brushRef != "#DefaultBrush")
            {
                // The referenced brush must already be in inkPredefinedData under its name without
                // '#'.
                InkBrush baseBrush = (InkBrush)inkPredefinedData[GetRefName(_brushRef)];
                // The base is parsed first so that its own context brush holds its fully merged
                // properties; the _isParsed flag makes this a no-op when the base was parsed
                // before.
                baseBrush.Parse();
                // Replaces the context brush's properties with copies of the base's, then the loop
                // adds this brush's own properties by name. Example: base {color=red, width=2} and
                // own {width=5} give {color=red, width=5}.
                fullContext.Brush.OverrideInfo(baseBrush.GetResolvedContext().Brush);
                foreach (InkBrushProperty prop in inkBrushPropertyMap.Values)
                {
                    // Each property is copied into a new object rather than shared, so later
                    // changes to the context brush leave this element's map untouched.
                    InkBrushProperty property = new InkBrushProperty();
                    property.OverrideInfo(prop);
                    fullContext.Brush.inkBrushPropertyMap[property._name] = property;
                }
            }
            else
            {
                // With no reference, the context brush simply receives copies of this brush's own
                // properties.
                fullContext.Brush.OverrideInfo(this);
            }
            _isParsed = true;
        }

        internal override void OverrideInfo(BaseInk baseInk)
        {
            if (baseInk == null || baseInk._inkType != InkElementType.Brush) return;
            InkBrush baseBrush = (InkBrush)baseInk;
            // Clears first, so the result is exactly the other brush's property set, not a merge;
            // _id and _brushRef are left unchanged.
            inkBrushPropertyMap.Clear();
            foreach (InkBrushProperty prop in baseBrush.inkBrushPropertyMap.Values)
            {
                InkBrushProperty property = new InkBrushProperty();
                property.OverrideInfo(prop);
                inkBrushPropertyMap[property._name] = property;
            }
        }
    }

    internal class InkBrushProperty : BaseInk
    {
        internal string _name = "";
        internal string _value = "";
        internal string _units = "unknown";

        internal ArrayList AnnotationList = new ArrayList();
        internal ArrayList AnnotationXMLList = new ArrayList();

        internal InkBrushProperty() : base(InkElementType.BrushProperty) { }

        internal override void OverrideInfo(BaseInk baseInk)
        {
            if (baseInk == null || baseInk._inkType != InkElementType.BrushProperty) return;
            InkBrushProperty baseBrushProperty = (InkBrushProperty)baseInk;
            // Only fields the other property actually set are copied. An empty name or value, or
            // units still "unknown", leaves this property's own value in place.
            if (baseBrushProperty._name != "")
            {
                _name = baseBrushProperty._name;
            }
            if (baseBrushProperty._value != "" )
            {
                _value = baseBrushProperty._value;
            }
            if (baseBrushProperty._units != "unknown")
            {
                _units = baseBrushProperty._units;
            }
        }
    }

    internal class InkCanvas : BaseInk
    {
        internal string _id = "";
        internal string _traceFormatRef = "";
        internal InkTraceFormat TraceFormat = null;

        internal InkCanvas() : base(InkElementType.Canvas) { }

        internal InkCanvas(InkContext curContext) : base(InkElementType.Canvas, curContext) { }

        /// <summary>
        /// Only marks the canvas parsed; TraceFormat and _traceFormatRef are not resolved here.
        /// </summary>
        internal override void Parse()
        {
            base.Parse();
        }
    }

    internal class InkCanvasTransform : BaseInk
    {
        internal string _id = "";
        internal string _invertible = "false";
        internal InkMapping Mapping = null;

        internal InkCanvasTransform() : base(InkElementType.CanvasTransform) { }

        internal InkCanvasTransform(InkContext curContext) : base(InkElementType.CanvasTransform, curContext) { }
    }

    internal class InkChannel : BaseInk
    {
        internal string _id = "";
        internal string _name = "";
        /// <summary>
        /// The defaults are type "decimal", default value "0" and orientation "+ve", and
        /// OverrideInfo replaces all of them from another channel.
        /// </summary>
        internal string _type = "decimal";
        internal string _default = "0";
        internal string _min = "";
        internal string _max = "";
        internal string _orientation = "+ve";
        internal string _respectTo = "";
        internal string _units = "";

        internal InkMapping inkMapping = null;

        internal InkChannel() : base(InkElementType.Channel) { }

        internal InkChannel(InkContext curContext) : base(InkElementType.Channel, curContext) { }

        internal override void Parse()
        {
            if (_isParsed) return;
            _isParsed = true;
        }

        internal override void OverrideInfo(BaseInk baseInk)
        {
            // Unlike InkBrushProperty, every field except _id is copied without condition, empty
            // strings included.
            if (baseInk == null || baseInk._inkType != InkElementType.Channel) return;
            InkChannel baseChannel = (InkChannel)baseInk;

            _name = baseChannel._name;
            _type = baseChannel._type;
            _default = baseChannel._default;
            _min = baseChannel._min;
            _max = baseChannel._max;
            _orientation = baseChannel._orientation;
            _respectTo = baseChannel._respectTo;
            _units = baseChannel._units;
            
        }
    }

    internal class InkChannelProperty:BaseInk
    {
        internal string _channel = "";
        internal string _name = "";
        internal string _value = "";
        internal string _units = "unknown";

        internal InkChannelProperty() : base(InkElementType.ChannelProperty) { }
        internal InkChannelProperty(InkContext curContext) : base(InkElementType.ChannelProperty,curContext) { }

        internal override void OverrideInfo(BaseInk baseInk)
        {
            // All four fields are copied as they are, even when they are empty.
            if (baseInk == null || baseInk._inkType != InkElementType.ChannelProperty) return;
            InkChannelProperty baseChannel = (InkChannelProperty)baseInk;
            
            _channel = baseChannel._channel;
            _name = baseChannel._name;
            _value = baseChannel._value;
            _units = baseChannel._units;
        }
    }
}
