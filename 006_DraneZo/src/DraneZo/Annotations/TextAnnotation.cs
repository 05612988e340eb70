/*
 * Represents a text (note) annotation that stores its icon, open flag, review state and state
 * model as entries in its underlying dictionary. XFDF output writes the icon, state and
 * state-model attributes only when the dictionary entry that their getters read is present.
 * Reading sets each value only when the matching attribute exists, and it uses the same attribute
 * names that writing emits, so the values survive a round trip. The appearance draws the chosen
 * icon in a 20-by-20 design space and shrinks it to fit smaller rects.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Annotations;

public sealed class TextAnnotation : MarkupAnnotation
{
    internal override void WriteXfdfContent(XmlWriter writer)
    {
        writer.WriteStartElement(MessageLookup.DecodeString(1580669769));
        WriteXfdfAttributes(writer);
        // Each condition checks the dictionary key that the matching getter reads, so values that
        // were never set produce no attribute.
        if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1580722739)))
            writer.WriteAttributeString(MessageLookup.DecodeString(1580411997), TextIconConverter.IconToName(Icon));

        if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1581165718)))
            writer.WriteAttributeString(MessageLookup.DecodeString(1581165738), StateNameConverter.ToName(GetState()));

        if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1581165758)))
            writer.WriteAttributeString(MessageLookup.DecodeString(1581166409), AnnotationStateConverter.ToStateName(GetStateModel()));

        WriteXfdfElements(writer);
        writer.WriteEndElement();
    }

    internal override void ReadXfdfContent(XmlReader reader)
    {
        // The shared attributes are read first, then this class's optional attributes, and the
        // child elements are collected last.
        ReadXfdfAttributes(reader);

        if (reader.MoveToAttribute(MessageLookup.DecodeString(1580411997)))
            Icon = TextIconConverter.NameToIcon(reader.GetAttribute(MessageLookup.DecodeString(1580411997)));

        if (reader.MoveToAttribute(MessageLookup.DecodeString(1581165738)))
            SetState(StateNameConverter.FromName(reader.GetAttribute(MessageLookup.DecodeString(1581165738))));

        if (reader.MoveToAttribute(MessageLookup.DecodeString(1581166409)))
            SetStateModel(AnnotationStateConverter.ParseStateName(reader.GetAttribute(MessageLookup.DecodeString(1581166409))));

        ReadXfdfElements(XfdfReader.GetElements(reader));
    }

    public bool Open
    {
        // This returns false when the entry is absent; the setter stores a PdfBoolean under the
        // same key.
        get => CommonHelpers.GetBoolEntry(GetDictionary(), MessageLookup.DecodeString(1581208130), false);
        set => GetDictionary().AddChild(MessageLookup.DecodeString(1581208130), new PdfBoolean(value));
    }

    public TextIcon Icon {
        get => TextIconConverter.NameToIcon(CommonHelpers.GetTextEntry(GetDictionary(), MessageLookup.DecodeString(1580722739)));
        // The icon is stored as a PathReference built from the converter's name, and the getter
        // reads the entry back as text and converts it back to the enum.
        set => GetDictionary().AddChild(MessageLookup.DecodeString(1580722739), new PathReference(TextIconConverter.IconToName(value)));
    }

    internal AnnotationState GetState()
    {
        // Without a state-model entry the state is always Undefined, even when a state entry
        // exists; for that reason SetState alone does not make this method report the state.
        var stateModel = CommonHelpers.GetStringEntry(GetDictionary(), MessageLookup.DecodeString(1581165758));
        if (stateModel == null)
            return AnnotationState.Undefined;

        var state = CommonHelpers.GetStringEntry(GetDictionary(), MessageLookup.DecodeString(1581165718));
        if (state == null)
        {
            // When there is a model but no state, the model string decides the result; the lookup
            // that maps a state to Marked below maps a state-less model to Unmarked here.
            if (stateModel == MessageLookup.DecodeString(1581218088))
                return AnnotationState.Unmarked;
            if (stateModel == MessageLookup.DecodeString(1581218290))
                return AnnotationState.None;
            return AnnotationState.Undefined;
        }

        // Values are compared in order and the first match wins; any unrecognised string falls
        // through to Undefined.
        if (state == MessageLookup.DecodeString(1581218088))
            return AnnotationState.Marked;
        if (state == MessageLookup.DecodeString(1581218111))
            return AnnotationState.Unmarked;
        if (state == MessageLookup.DecodeString(1581218252))
            return AnnotationState.Accepted;
        if (state == MessageLookup.DecodeString(1581218269))
            return AnnotationState.Rejected;
        if (state == MessageLookup.DecodeString(1581218258))
            return AnnotationState.Cancelled;
        if (state == MessageLookup.DecodeString(1581218274))
            return AnnotationState.Completed;
        if (state == MessageLookup.DecodeString(1580497591))
            return AnnotationState.None;
        return AnnotationState.Undefined;
    }

    internal void SetState(AnnotationState state)
    {
        string stateStr = StateNameConverter.ToName(state);
        // Only the state entry is written; GetState still needs a state model, which SetStateModel
        // provides.
        GetDictionary().AddChild(MessageLookup.DecodeString(1581165718), new EncodedText2((DocumentContext)GetDictionary(), stateStr));
    }

    public override AnnotationType AnnotationType => AnnotationType.Text;

    public override void Accept(AnnotationSelector visitor)
    {
        visitor.Visit(this);
    }

    internal AnnotationStateModel GetStateModel()
    {
        return AnnotationStateConverter.ParseStateName(CommonHelpers.GetStringEntry(GetDictionary(), MessageLookup.DecodeString(1581165758)));
    }

    internal void SetStateModel(AnnotationStateModel stateModel)
    {
        GetDictionary().AddChild(MessageLookup.DecodeString(1581165758), new EncodedText2((DocumentContext)GetDictionary(), AnnotationStateConverter.ToStateName(stateModel)));
    }

    internal override bool ShouldRender() => CanRender();

    internal override List<Operator> GetAppearanceOperators(Annotation.AnnotationContext context, Annotation annotation)
    {
        var commands = new List<Operator>();
        commands.Add(new Operators.GSave());
        commands.Add(new Operators.SetRGBColorStroke(Color.ToRgb()));
        commands.Add(new Operators.SetRGBColor(Color.ToRgb()));

        // This scales the 20-unit icon down to the passed annotation's rect. A rect of 10 by 15
        // gives factors of 0.5 and 0.75. When only one side is under 20, the other side is scaled
        // up; a rect of 30 by 10 gives 1.5 and 0.5.
        if (annotation.Rect.Width < 20.0d || annotation.Rect.Height < 20.0d)
        {
            var scaleX = annotation.Rect.Width / 20.0d;
            var scaleY = annotation.Rect.Height / 20.0d;
            commands.Add(new Operators.ConcatenateMatrix(scaleX, 0, 0, scaleY, 0, 0));
        }

        // The fill colour is set again to the annotation colour when this key is present;
        // otherwise the fill is white (gray level 1).
        if (GetDictionary().ContainsKey(MessageLookup.DecodeString(1580565778)))
            commands.Add(new Operators.SetRGBColor(Color.ToRgb()));
        else
            commands.Add(new Operators.SetGray(1));

        commands.AddRange(new TextIconAppearance().GetIconOperators(Icon));
        commands.Add(new Operators.GRestore());

        return commands;
    }

    /// <summary>
    /// This override does nothing, so a resize transform changes nothing that this class stores.
    /// </summary>
    public override void ChangeAfterResize(Matrix transform)
    {
    }
}
