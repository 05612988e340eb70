/*
 * Turns graphic elements and graphic states into operator lists and appends them to a page's
 * contents through AppendOperators. BuildElementOperators keeps colors and styles at a shared
 * level and puts each element's clips and drawing in its own save/restore; BuildXFormOperators and
 * ApplyGraphicState first lay down what a chain of XForm placements contributes, gathered by
 * CollectXFormOperators. The rename methods register referenced resource names on the page,
 * caching per build when given a name map.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Vector;

internal sealed class PageGraphicsWriter
{
    private Page page;

    public PageGraphicsWriter(Page page)
    {
        this.page = page;
    }

    /// <summary>
    /// Writes save, colors and styles in ascending key order, transforms and clips, the given
    /// operators, then restore; a null or empty operator list writes nothing.
    /// </summary>
    public static void ApplyGraphicState(Page page, GraphicState state, XFormPlacement placement, List<Operator> operators)
    {
        if (operators == null || operators.Count == 0)
            return;

        List<Operator> result = new List<Operator>();
        result.Add(new GSave());
        SortedDictionary<byte, Operator> colorsAndStyles;
        List<Operator> clips;
        Dictionary<byte, GraphicState> states = new Dictionary<byte, GraphicState>();
        foreach (byte key in state.ColorsAndStyles.Keys)
            states.Add(key, state);

        if (placement == null)
        {
            colorsAndStyles = state.ColorsAndStyles;
            clips = state.ClipsAndMatrices;
        }
        else
        {
            // Working on a copy leaves the state's dictionary untouched; since
            // CollectXFormOperators adds only missing keys and states was pre-filled above, the
            // state's own entries win over any placement's for the same key.
            colorsAndStyles = new SortedDictionary<byte, Operator>(state.ColorsAndStyles);
            clips = CollectXFormOperators(placement, states, colorsAndStyles);
            // Placement transforms lead, outermost first, and the state's own clips follow them.
            if (state.ClipsAndMatrices != null)
                clips.AddRange(state.ClipsAndMatrices);
        }

        foreach (byte key in colorsAndStyles.Keys)
        {
            // Keys up to 5 go through RenameResources, which rewrites names only for five
            // resource-naming operator kinds and returns others unchanged; higher keys are written
            // as stored. With no name map, each resource is registered anew.
            Operator op = key <= 5 ? RenameResources(page, colorsAndStyles[key], states[key], null) : colorsAndStyles[key];
            result.Add(op);
        }
        if (clips != null)
            result.AddRange(clips);
        result.AddRange(operators);
        result.Add(new GRestore());
        AppendOperators(page.Contents, result);
    }

    public void Draw(GraphicElementCollection elements, Rectangle rectangle)
    {
        if (elements == null || elements.Count == 0)
            return;

        List<Operator> operators;
        if (elements.GetOwnerPlacement() == null)
            operators = BuildElementOperators(elements.GetElements(), rectangle);
        else
            operators = BuildXFormOperators(elements.GetElements(), elements.GetOwnerPlacement(), rectangle);
        AppendOperators(page.Contents, operators);
    }

    private static void AppendOperators(OperatorCollection contents, List<Operator> operators)
    {
        contents.SuppressUpdate();
        // A GSave at position 1 marks contents as already wrapped, so only the content present at
        // the first append is wrapped, its save/restore closing before the new operators.
        if (contents.IsEmpty() || !(contents[1] is GSave))
        {
            contents.Insert(1, new GSave());
            contents.Add(new GRestore());
        }
        contents.Add(operators);
        contents.ResumeUpdate();
    }

    internal List<Operator> BuildElementOperators(List<GraphicElement> elements, Rectangle rectangle)
    {
        List<Operator> result = new List<Operator>();
        GSave save = new GSave();
        result.Add(save);
        GRestore restore = new GRestore();
        // names maps each original resource name to its registered name for the whole build, so a
        // repeated resource registers once; current holds the operator in effect per key at the
        // shared level.
        Dictionary<string, string> names = new Dictionary<string, string>();
        Dictionary<byte, Operator> current = new Dictionary<byte, Operator>();

        foreach (GraphicElement element in elements)
        {
            GraphicState state = element.GetGraphicState();
            if (element.Operators == null || element.Operators.Count == 0)
                continue;
            if (rectangle != null && !rectangle.Contains(element.Position, false))
                continue;

            bool reset = false;
            // A key in effect that this element lacks is cleared by restoring to the state saved
            // at the start of the list, saving again and emitting all of the element's colors and
            // styles; break stops enumerating current once it has been changed. Example: after
            // keys 1 and 3, an element with only key 1 yields restore, save, key 1 operator.
            foreach (byte key in current.Keys)
            {
                if (!state.ColorsAndStyles.ContainsKey(key))
                {
                    result.Add(restore);
                    result.Add(save);
                    current.Clear();
                    foreach (byte styleKey in state.ColorsAndStyles.Keys)
                    {
                        Operator op = styleKey <= 5 ? RenameResources(page, state.ColorsAndStyles[styleKey], state, names) : state.ColorsAndStyles[styleKey];
                        result.Add(op);
                        current.Add(styleKey, op);
                    }
                    reset = true;
                    break;
                }
            }

            if (!reset)
            {
                // Otherwise only new keys, or keys whose operator differs by Equals, are emitted:
                // with keys 1 and 3 set, changing only key 3 adds one operator.
                foreach (byte key in state.ColorsAndStyles.Keys)
                {
                    Operator op = key <= 5 ? RenameResources(page, state.ColorsAndStyles[key], state, names) : state.ColorsAndStyles[key];
                    Operator previous;
                    current.TryGetValue(key, out previous);
                    if (previous == null || !op.Equals(previous))
                    {
                        result.Add(op);
                        current[key] = op;
                    }
                }
            }

            // Clips, matrices and drawing get their own save/restore, so they end with the element
            // while shared colors and styles carry over to the next.
            result.Add(save);
            if (state.ClipsAndMatrices != null)
                result.AddRange(state.ClipsAndMatrices);
            // For a placement only its first operator, which must be a Do, is written, under a
            // registered name.
            if (element is XFormPlacement)
                result.Add(RenameXObject(page, element.Operators[0], state, names));
            else
                result.AddRange(element.Operators);
            result.Add(restore);
        }

        result.Add(restore);
        return result;
    }

    internal List<Operator> BuildXFormOperators(List<GraphicElement> elements, XFormPlacement placement, Rectangle rectangle)
    {
        Dictionary<byte, GraphicState> states = new Dictionary<byte, GraphicState>();
        SortedDictionary<byte, Operator> colorsAndStyles = new SortedDictionary<byte, Operator>();
        List<Operator> result = new List<Operator>();
        result.Add(new GSave());
        // Starting from empty dictionaries, only the placement chain's styles are emitted, the
        // innermost placement winning for each key.
        List<Operator> transforms = CollectXFormOperators(placement, states, colorsAndStyles);
        foreach (byte key in colorsAndStyles.Keys)
        {
            Operator op = key <= 5 ? RenameResources(page, colorsAndStyles[key], states[key], null) : colorsAndStyles[key];
            result.Add(op);
        }
        result.AddRange(transforms);
        // The nested list opens with its own save, so its resets restore to a state that still
        // holds these placement styles and transforms.
        result.AddRange(BuildElementOperators(elements, rectangle));
        result.Add(new GRestore());
        return result;
    }

    internal static List<Operator> CollectXFormOperators(XFormPlacement placement, Dictionary<byte, GraphicState> states, SortedDictionary<byte, Operator> colorsAndStyles)
    {
        List<List<Operator>> levels = new List<List<Operator>>();
        // Walks from the given placement through Parent, innermost first; each key keeps the first
        // operator and owning state found, including any the caller supplied.
        for (; placement != null; placement = placement.Parent)
        {
            foreach (KeyValuePair<byte, Operator> pair in placement.GetGraphicState().ColorsAndStyles)
            {
                if (!colorsAndStyles.ContainsKey(pair.Key))
                    colorsAndStyles.Add(pair.Key, pair.Value);
                if (!states.ContainsKey(pair.Key))
                    states.Add(pair.Key, placement.GetGraphicState());
            }

            List<Operator> level = new List<Operator>();
            Matrix matrix = placement.XForm.Matrix;
            if (matrix != null && !matrix.IsIdentity())
                level.Add(new ConcatenateMatrix(matrix));
            if (placement.GetGraphicState().ClipsAndMatrices != null)
                level.AddRange(placement.GetGraphicState().ClipsAndMatrices);
            levels.Add(level);
        }

        List<Operator> result = new List<Operator>();
        // Levels are written in reverse: for P1 inside P2 inside P3 the output is P3's matrix and
        // clips, then P2's, then P1's.
        for (int i = levels.Count - 1; i >= 0; i--)
            result.AddRange(levels[i]);
        return result;
    }

    internal static Operator RenameXObject(Page page, Operator op, GraphicState state, Dictionary<string, string> names)
    {
        string name = (op as Do).Name;
        Operator result = op;
        // With a map, a name is registered on first sight and cached; a new Do is built then or
        // when the cached name differs, otherwise the original operator is returned. Without a map
        // every call registers, with the final argument true.
        if (names != null)
        {
            string renamed;
            if (!names.TryGetValue(name, out renamed))
            {
                string newName = FormXObjectContent.RegisterResource(page, name, StringDecoder2.GetString(1580250535), StringDecoder2.GetString(1580898769), state.GetResources(), false);
                result = new Do(newName);
                names[name] = newName;
            }
            else if (renamed != name)
            {
                result = new Do(renamed);
            }
        }
        else
        {
            result = new Do(FormXObjectContent.RegisterResource(page, name, StringDecoder2.GetString(1580250535), StringDecoder2.GetString(1580898769), state.GetResources(), true));
        }
        return result;
    }

    internal static Operator RenameResources(Page page, Operator op, GraphicState state, Dictionary<string, string> names)
    {
        Operator result = op;
        string newName;
        if (op is GS)
        {
            string name = (op as GS).Name;
            newName = ResolveResourceName(page, name, StringDecoder2.GetString(1580250524), StringDecoder2.GetString(1580250540), state, names);
            // A new operator is built only when the name changed; the advanced-color variants keep
            // their color and replace just the pattern name.
            if (newName != name)
                result = new GS(newName);
        }
        else if (op is SetColorSpace)
        {
            string name = (op as SetColorSpace).Name;
            newName = ResolveResourceName(page, name, StringDecoder2.GetString(1580231921), StringDecoder2.GetString(1580271814), state, names);
            if (newName != name)
                result = new SetColorSpace(newName);
        }
        else if (op is SetColorSpaceStroke)
        {
            string name = (op as SetColorSpaceStroke).Name;
            newName = ResolveResourceName(page, name, StringDecoder2.GetString(1580231921), StringDecoder2.GetString(1580271814), state, names);
            if (newName != name)
                result = new SetColorSpaceStroke(newName);
        }
        else if (op is SetAdvancedColor)
        {
            SetAdvancedColor color = op as SetAdvancedColor;
            string name = color.PatternName;
            newName = ResolveResourceName(page, name, StringDecoder2.GetString(1580292658), StringDecoder2.GetString(1580727666), state, names);
            if (newName != name)
                result = new SetAdvancedColor(color.Color, newName);
        }
        else if (op is SetAdvancedColorStroke)
        {
            SetAdvancedColorStroke color = op as SetAdvancedColorStroke;
            string name = color.PatternName;
            newName = ResolveResourceName(page, name, StringDecoder2.GetString(1580292658), StringDecoder2.GetString(1580727666), state, names);
            if (newName != name)
                result = new SetAdvancedColorStroke(color.Color, newName);
        }
        return result;
    }

    internal static string ResolveResourceName(Page page, string name, string category, string prefix, GraphicState state, Dictionary<string, string> names)
    {
        string result;
        // With a map, registration runs once per original name and later calls reuse the cached
        // result; without one, every call registers with the final argument true.
        if (names != null)
        {
            if (!names.TryGetValue(name, out result))
            {
                result = FormXObjectContent.RegisterResource(page, name, category, prefix, state.GetResources(), false);
                names[name] = result;
            }
        }
        else
        {
            result = FormXObjectContent.RegisterResource(page, name, category, prefix, state.GetResources(), true);
        }
        return result;
    }
}
