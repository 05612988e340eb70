/// <summary>
/// Reads smart tag definitions into a SmartTagDefCollection. OnEnd loops over tokens from
/// source.dst and maps each name to a case number through a ten-entry dictionary, which is built
/// once and kept in LookupTables.abyk. Case 0 creates a new SmartTagDef, reads its Name, Del and
/// NameU attributes and adds it to the collection. The other cases each fill one cell of the most
/// recently created definition. OnProcess does nothing.
/// </summary>
internal sealed class SmartTagDefReader : TextSheetWriter {
    private Aspose.Diagram.SmartTagDef smartTagDef;
    private Aspose.Diagram.SmartTagDefCollection smartTagDefs;
    public SmartTagDefReader(ParentContext context, Aspose.Diagram.SmartTagDefCollection collection, DisposableBase owner) : base(context, owner) {
        smartTagDefs = collection;
    }
    protected override void OnEnd() {
        TokenReader tokens = new TokenReader();
        tokens.ooh(string.Empty);
        while (source.dst(tokens, StringTable.GetString2(-231419257))) {
            string name;
            if ((name = tokens.ooh()) != null) {
                // The map is built on first use and then shared by all later reads through the
                // static field.
                if (LookupTables.abyk == null) {
                    System.Collections.Generic.Dictionary<string, int> map = new System.Collections.Generic.Dictionary<string, int>(10);
                    map.Add(StringTable.GetString2(-231419251), 0);
                    map.Add(StringTable.GetString2(-231420291), 1);
                    map.Add(StringTable.GetString2(-231420323), 2);
                    map.Add(StringTable.GetString2(-231418991), 3);
                    map.Add(StringTable.GetString2(-231412771), 4);
                    map.Add(StringTable.GetString2(-231412820), 5);
                    map.Add(StringTable.GetString2(-231412829), 6);
                    map.Add(StringTable.GetString2(-231419325), 7);
                    map.Add(StringTable.GetString2(-231419060), 8);
                    map.Add(StringTable.GetString2(-231412947), 9);
                    LookupTables.abyk = map;
                }
                int index;
                // Names missing from the map are skipped without error.
                if (LookupTables.abyk.TryGetValue(name, out index)) {
                    switch (index) {
                    case 0:
                        CreateSmartTag();
                        continue;
                    case 1:
                        ReadX();
                        continue;
                    case 2:
                        ReadY();
                        continue;
                    case 3:
                        ReadTagName();
                        continue;
                    case 4:
                        ReadXJustify();
                        continue;
                    case 5:
                        ReadYJustify();
                        continue;
                    case 6:
                        ReadDisplayMode();
                        continue;
                    case 7:
                        ReadButtonFace();
                        continue;
                    case 8:
                        ReadDisabled();
                        continue;
                    // Case 9 is the only case that leaves the switch, so control falls through to
                    // ReadDescription. Every other case continues the loop directly.
                    case 9:
                        break;
                    default:
                        continue;
                    }
                    ReadDescription();
                }
            }
        }
    }
    protected override void OnProcess() {
    }
    /// <summary>
    /// The field cases write into smartTagDef, so a creation token has to come before any field
    /// token of a definition. Each creation replaces the current definition.
    /// </summary>
    public void CreateSmartTag() {
        smartTagDef = new Aspose.Diagram.SmartTagDef(GetOwner());
        smartTagDef.Name = GetSource().dsr(StringTable.GetString2(-231375560), smartTagDef.Name);
        smartTagDef.Del = GetSource().dsr(StringTable.GetString2(-231419205), smartTagDef.Del);
        smartTagDef.NameU = GetSource().dsr(StringTable.GetString2(-231419542), smartTagDef.NameU);
        // The ID is the value returned by Add plus one; for example, if Add returns 0, the ID is
        // 1.
        smartTagDef.ID = smartTagDefs.Add(smartTagDef) + 1;
    }
    public void ReadDisabled() {
        ApplyValue(smartTagDef.Disabled);
    }
    public void ReadX() {
        ApplyValue(smartTagDef.X);
    }
    public void ReadY() {
        ApplyValue(smartTagDef.Y);
    }
    public void ReadTagName() {
        ApplyValue(smartTagDef.TagName);
    }
    public void ReadXJustify() {
        // The formula error is applied before the numeric value from dsx is cast to the
        // justification enum. YJustify and DisplayMode follow the same two steps.
        ApplyFormulaError(smartTagDef.XJustify.Ufe);
        smartTagDef.XJustify.Value = (Aspose.Diagram.XJustifyValue)GetSource().dsx();
    }
    public void ReadYJustify() {
        ApplyFormulaError(smartTagDef.YJustify.Ufe);
        smartTagDef.YJustify.Value = (Aspose.Diagram.YJustifyValue)GetSource().dsx();
    }
    public void ReadDisplayMode() {
        ApplyFormulaError(smartTagDef.DisplayMode.Ufe);
        smartTagDef.DisplayMode.Value = (Aspose.Diagram.DisplayModeSmartTagDefValue)GetSource().dsx();
    }
    public void ReadButtonFace() {
        ApplyValue(smartTagDef.ButtonFace);
    }
    public void ReadDescription() {
        ApplyValue(smartTagDef.Description);
    }
}
