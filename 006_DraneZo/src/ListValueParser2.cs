/// <summary>
/// Parses and resolves counter-reset. ComputeValue turns a chain of measurement units into either
/// the none keyword or a list of names and integer counts. ResolveValue then normalises that list
/// so that each name is followed by an explicit count, using 0 when none is given. A function entry
/// is expanded by recomputing the property it names and splicing in that property's resolved items.
/// </summary>
internal sealed class ListValueParser2 : ResolverBase4 {
    private static Registry2<CssValue3> keywords;
    static ListValueParser2() {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.None);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580449438);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.CounterReset;
    }
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.None;
    }
    public override Registry2<CssValue3> GetKeywords() {
        return keywords;
    }
    public override CssValue3 ComputeValue(IMeasurement unit, StyleEngine engine) {
        CssValueList list = new CssValueList();
        // Floor() gives the next unit in the chain, and a null ends the loop.
        for (; unit != null; unit = unit.Floor()) {
            short type = unit.GetInt16();
            if (type != 13) {
                switch (type) {
                case 35:
                    if (GetKeywords().Lookup(unit.GetLabel()) != null) {
                        // None is accepted only on its own. Any neighbouring unit through Ceiling
                        // or Floor makes it an error.
                        if (unit.Ceiling() != null || unit.Floor() != null) {
                            throw CharUtils.InvalidName(unit.GetLabel());
                        }
                        return ValueCatalog.Palette.None;
                    }
                    // A label that is not a keyword becomes a name item, built with
                    // ColorParser.CreateValue.
                    list.AddItem(ColorParser.CreateValue(unit.GetLabel()));
                    break;
                case 66:
                    // Type 66 returns the value parsed from this unit straight away and drops any
                    // items already collected.
                    return CssValue2.ParseValue(unit);
                default:
                    // Every unit type other than 13, 35 and 66 is rejected.
                    throw CharUtils.InvalidValue(unit.GetInt16());
                }
            } else {
                // Type 13 carries an integer count. A count followed directly by another count
                // throws, so "a 1 2" fails at the 1.
                if (unit.Floor() != null && unit.Floor().GetInt16() == 13) {
                    throw CharUtils.DuplicateName(GetKeyName());
                }
                list.AddItem(new CssLength(unit.GetInt32(), 1));
            }
        }
        return list;
    }
    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int depth) {
        // None passes through untouched. Any other value is cast to CssValueList, so a different
        // type throws InvalidCastException.
        if (value == (CssValue3)ValueCatalog.Palette.None) {
            return value;
        }
        int index;
        CssValueList items = (CssValueList)value;
        CssValueList result = new CssValueList();
        for (index = 0; index < items.Length; index++) {
            // Primitive entries are names. Each one takes the next entry as its count if that
            // entry has PrimitiveType 1, and otherwise gets an inserted CssLength(0, 1). For
            // example [a, 2, b] becomes [a, 2, b, 0].
            if ((CssValue3)(items[index] as CssPrimitiveValue) != null) {
                result.AddItem(items[index]);
                if (index + 1 == items.Length || ((CssPrimitiveValue)items[index + 1]).PrimitiveType != 1) {
                    result.AddItem(new CssLength(0, 1));
                } else {
                    result.AddItem(items[index + 1]);
                    // Skips the count just consumed, so it is not read as a name on the next pass.
                    index++;
                }
            } else {
                // Other entries are cast to FunctionValue, and their first argument names a
                // property. That property's stored target is recomputed and resolved recursively,
                // with the depth passed on unchanged.
                CssPrimitiveValue name = (CssPrimitiveValue)((FunctionValue)items[index]).GetArguments()[0];
                IMeasurement target = ((ValueFunction)engine.GetProperty(engine.GetPropertyIndex(name.GetStringValue()))).GetTarget();
                CssValue3 computed = ComputeValue(target, engine);
                foreach (CssValue3 item in (CssValueList)ResolveValue(element, engine, boundary, declaration, computed, depth)) {
                    result.AddItem(item);
                }
            }
        }
        return result;
    }
}
