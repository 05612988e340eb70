/*
 * Connects the lock settings of an Aspose.Diagram.Protection object to named entries for its
 * ElementBase base class through five overrides. AddLockRuleEntries registers, for each of 17
 * names, a pair of invokers named by strings. DispatchLockDirectives reads names in a loop and
 * calls the matching parameterless Apply method, which passes one Protection lock value to fuq.
 * ApplyInitialLocks calls the one-argument overloads, which pass a name together with a lock value
 * to fuq. LoadDeleteFlag and SaveDeleteFlag move protection.Del in and out under one shared key.
 */
using System.Collections.Generic;

internal class ProtectionMapperXML : ElementBase {
    /// <summary>
    /// The object that every Apply method reads and whose Del LoadDeleteFlag overwrites; it is
    /// assigned once in the constructor.
    /// </summary>
    private Aspose.Diagram.Protection protection;

    /// <summary>
    /// protection.aeys() runs in the base initializer, so a null protection throws before the
    /// constructor body is reached.
    /// </summary>
    public ProtectionMapperXML(Aspose.Diagram.Protection protection, DisposableBase2 owner) : base(protection.aeys(), owner) {
        this.protection = protection;
    }

    /// <summary>
    /// Registers 17 keys on abar(), each with two MethodInvokers bound to this instance. The keys
    /// are the first 17 entries of the dispatch table below, in the same order. The last three
    /// dispatch names get no registration here.
    /// </summary>
    protected override void AddLockRuleEntries() {
        // Same key string as dispatch index 0, which calls ApplyLockWidth.
        abar().Register(StringTable.GetString2(-231456655), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396736)),
                   new MethodInvoker(this, StringTable.GetString2(-231397133)) });
        abar().Register(StringTable.GetString2(-231456703), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397012)),
                   new MethodInvoker(this, StringTable.GetString2(-231397153)) });
        abar().Register(StringTable.GetString2(-231456686), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396999)),
                   new MethodInvoker(this, StringTable.GetString2(-231397212)) });
        abar().Register(StringTable.GetString2(-231456734), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397051)),
                   new MethodInvoker(this, StringTable.GetString2(-231397200)) });
        abar().Register(StringTable.GetString2(-231456718), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397039)),
                   new MethodInvoker(this, StringTable.GetString2(-231397220)) });
        abar().Register(StringTable.GetString2(-231456765), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397058)),
                   new MethodInvoker(this, StringTable.GetString2(-231397527)) });
        abar().Register(StringTable.GetString2(-231456532), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397109)),
                   new MethodInvoker(this, StringTable.GetString2(-231397514)) });
        abar().Register(StringTable.GetString2(-231456516), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397097)),
                   new MethodInvoker(this, StringTable.GetString2(-231397566)) });
        abar().Register(StringTable.GetString2(-231456526), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396895)),
                   new MethodInvoker(this, StringTable.GetString2(-231397588)) });
        abar().Register(StringTable.GetString2(-231456573), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396914)),
                   new MethodInvoker(this, StringTable.GetString2(-231397575)) });
        abar().Register(StringTable.GetString2(-231456558), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396903)),
                   new MethodInvoker(this, StringTable.GetString2(-231397628)) });
        abar().Register(StringTable.GetString2(-231456580), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396953)),
                   new MethodInvoker(this, StringTable.GetString2(-231397614)) });
        abar().Register(StringTable.GetString2(-231456625), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396978)),
                   new MethodInvoker(this, StringTable.GetString2(-231397383)) });
        abar().Register(StringTable.GetString2(-231456616), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231396965)),
                   new MethodInvoker(this, StringTable.GetString2(-231397434)) });
        // Keys from here on are the last three registered, matching dispatch indexes 14-16.
        abar().Register(StringTable.GetString2(-231440536), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397273)),
                   new MethodInvoker(this, StringTable.GetString2(-231397422)) });
        abar().Register(StringTable.GetString2(-231440519), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397300)),
                   new MethodInvoker(this, StringTable.GetString2(-231397441)) });
        abar().Register(StringTable.GetString2(-231440566), new MethodInvoker[] {
                   new MethodInvoker(this, StringTable.GetString2(-231397287)),
                   new MethodInvoker(this, StringTable.GetString2(-231397500)) });
    }

    /// <summary>
    /// Creates one TokenReader and keeps asking abap().eyo with it and a fixed key; while that
    /// returns true, the name from reader.ooh() selects one Apply call. Null names and names
    /// missing from the table are skipped without error, and the loop goes on.
    /// </summary>
    protected override void DispatchLockDirectives() {
        TokenReader reader = new TokenReader();
        while (abap().eyo(reader, StringTable.GetString2(-231396681))) {
            string name;
            if ((name = reader.ooh()) != null) {
                Dictionary<string, int> dictionary;
                int num;
                // The name-to-index table is built on first use and cached in the static
                // LookupTables.LookupTable030, so later calls and other instances reuse it. Its 20
                // keys fix the case numbers used in the switch below.
                if ((dictionary = LookupTables.LookupTable030) == null) {
                    Dictionary<string, int> d = new Dictionary<string, int>(20) {
                        { StringTable.GetString2(-231456655), 0 },
                        { StringTable.GetString2(-231456703), 1 },
                        { StringTable.GetString2(-231456686), 2 },
                        { StringTable.GetString2(-231456734), 3 },
                        { StringTable.GetString2(-231456718), 4 },
                        { StringTable.GetString2(-231456765), 5 },
                        { StringTable.GetString2(-231456532), 6 },
                        { StringTable.GetString2(-231456516), 7 },
                        { StringTable.GetString2(-231456526), 8 },
                        { StringTable.GetString2(-231456573), 9 },
                        { StringTable.GetString2(-231456558), 10 },
                        { StringTable.GetString2(-231456580), 11 },
                        { StringTable.GetString2(-231456625), 12 },
                        { StringTable.GetString2(-231456616), 13 },
                        { StringTable.GetString2(-231440536), 14 },
                        { StringTable.GetString2(-231440519), 15 },
                        { StringTable.GetString2(-231440566), 16 },
                        { StringTable.GetString2(-231440555), 17 },
                        { StringTable.GetString2(-231440577), 18 },
                        { StringTable.GetString2(-231440635), 19 }
                    };
                    LookupTables.LookupTable030 = dictionary = d;
                }
                // Indexes 0-16 follow the order of AddLockRuleEntries. Indexes 17-19 reach the
                // three Apply methods that have neither a registration nor an initial call.
                if (dictionary.TryGetValue(name, out num)) {
                    switch (num) {
                        case 0: ApplyLockWidth(); break;
                        case 1: ApplyLockHeight(); break;
                        case 2: ApplyLockMoveX(); break;
                        case 3: ApplyLockMoveY(); break;
                        case 4: ApplyLockAspect(); break;
                        case 5: ApplyLockDelete(); break;
                        case 6: ApplyLockBegin(); break;
                        case 7: ApplyLockEnd(); break;
                        case 8: ApplyLockRotate(); break;
                        case 9: ApplyLockCrop(); break;
                        case 10: ApplyLockVtxEdit(); break;
                        case 11: ApplyLockTextEdit(); break;
                        case 12: ApplyLockFormat(); break;
                        case 13: ApplyLockGroup(); break;
                        case 14: ApplyLockCalcWH(); break;
                        case 15: ApplyLockSelect(); break;
                        case 16: ApplyLockCustProp(); break;
                        // Cases 17-19 run only through this dispatch path.
                        case 17: ApplyLockFromGroupFormat(); break;
                        case 18: ApplyLockThemeColors(); break;
                        case 19: ApplyLockThemeEffects(); break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Calls the named overloads once for each of the 17 registered keys, in registration order, so
    /// each of those keys reaches fuq(name, value) with a Protection lock value.
    /// </summary>
    protected override void ApplyInitialLocks() {
        // This overload is named for group format but passes LockWidth, which matches this key's
        // index 0 (ApplyLockWidth) in the dispatch table.
        ApplyLockFromGroupFormat(StringTable.GetString2(-231456655));
        // This overload passes LockHeight, which matches this key's index 1 (ApplyLockHeight) in
        // the dispatch table.
        ApplyLockThemeColors(StringTable.GetString2(-231456703));
        // From here on, each call's method name agrees with the property that the dispatch table
        // pairs with its key.
        ApplyLockMoveX(StringTable.GetString2(-231456686));
        ApplyLockMoveY(StringTable.GetString2(-231456734));
        ApplyLockAspect(StringTable.GetString2(-231456718));
        ApplyLockDelete(StringTable.GetString2(-231456765));
        ApplyLockBegin(StringTable.GetString2(-231456532));
        ApplyLockEnd(StringTable.GetString2(-231456516));
        ApplyLockRotate(StringTable.GetString2(-231456526));
        ApplyLockCrop(StringTable.GetString2(-231456573));
        ApplyLockVtxEdit(StringTable.GetString2(-231456558));
        ApplyLockTextEdit(StringTable.GetString2(-231456580));
        ApplyLockFormat(StringTable.GetString2(-231456625));
        ApplyLockGroup(StringTable.GetString2(-231456616));
        ApplyLockCalcWH(StringTable.GetString2(-231440536));
        ApplyLockSelect(StringTable.GetString2(-231440519));
        ApplyLockCustProp(StringTable.GetString2(-231440566));
    }

    /// <summary>
    /// eyo receives the key and the current Del as its second argument, and its result replaces
    /// Del.
    /// </summary>
    protected override void LoadDeleteFlag() {
        protection.Del = abap().eyo(StringTable.GetString2(-231419205), protection.Del);
    }

    /// <summary>
    /// Uses the same key string as LoadDeleteFlag.
    /// </summary>
    protected override void SaveDeleteFlag() {
        abaq().snw(StringTable.GetString2(-231419205), protection.Del);
    }

    /// <summary>
    /// Parameterless forms called by the dispatch switch; each passes the same-named Protection
    /// property to fuq, and these first three are reached only through cases 17-19.
    /// </summary>
    public void ApplyLockFromGroupFormat() => fuq(protection.LockFromGroupFormat);
    public void ApplyLockThemeColors() => fuq(protection.LockThemeColors);
    /// <summary>
    /// LockThemeEffects has no named overload, so only the dispatch path passes it to fuq.
    /// </summary>
    public void ApplyLockThemeEffects() => fuq(protection.LockThemeEffects);
    /// <summary>
    /// Width through CustProp here match dispatch cases 0-16 one for one.
    /// </summary>
    public void ApplyLockWidth() => fuq(protection.LockWidth);
    public void ApplyLockHeight() => fuq(protection.LockHeight);
    public void ApplyLockMoveX() => fuq(protection.LockMoveX);
    public void ApplyLockMoveY() => fuq(protection.LockMoveY);
    public void ApplyLockAspect() => fuq(protection.LockAspect);
    public void ApplyLockDelete() => fuq(protection.LockDelete);
    public void ApplyLockBegin() => fuq(protection.LockBegin);
    public void ApplyLockEnd() => fuq(protection.LockEnd);
    public void ApplyLockRotate() => fuq(protection.LockRotate);
    public void ApplyLockCrop() => fuq(protection.LockCrop);
    public void ApplyLockVtxEdit() => fuq(protection.LockVtxEdit);
    public void ApplyLockTextEdit() => fuq(protection.LockTextEdit);
    public void ApplyLockFormat() => fuq(protection.LockFormat);
    public void ApplyLockGroup() => fuq(protection.LockGroup);
    public void ApplyLockCalcWH() => fuq(protection.LockCalcWH);
    public void ApplyLockSelect() => fuq(protection.LockSelect);
    public void ApplyLockCustProp() => fuq(protection.LockCustProp);

    /// <summary>
    /// Named forms called by ApplyInitialLocks. The first two pass LockWidth and LockHeight rather
    /// than the properties their names suggest. The other 15 pair the name with the same property
    /// as their parameterless twins.
    /// </summary>
    public void ApplyLockFromGroupFormat(string name) => fuq(name, protection.LockWidth);
    /// <summary>
    /// Passes LockHeight.
    /// </summary>
    public void ApplyLockThemeColors(string name) => fuq(name, protection.LockHeight);
    /// <summary>
    /// From MoveX down to CustProp, each overload passes its own same-named property.
    /// </summary>
    public void ApplyLockMoveX(string name) => fuq(name, protection.LockMoveX);
    public void ApplyLockMoveY(string name) => fuq(name, protection.LockMoveY);
    public void ApplyLockAspect(string name) => fuq(name, protection.LockAspect);
    public void ApplyLockDelete(string name) => fuq(name, protection.LockDelete);
    public void ApplyLockBegin(string name) => fuq(name, protection.LockBegin);
    public void ApplyLockEnd(string name) => fuq(name, protection.LockEnd);
    public void ApplyLockRotate(string name) => fuq(name, protection.LockRotate);
    public void ApplyLockCrop(string name) => fuq(name, protection.LockCrop);
    public void ApplyLockVtxEdit(string name) => fuq(name, protection.LockVtxEdit);
    public void ApplyLockTextEdit(string name) => fuq(name, protection.LockTextEdit);
    public void ApplyLockFormat(string name) => fuq(name, protection.LockFormat);
    public void ApplyLockGroup(string name) => fuq(name, protection.LockGroup);
    public void ApplyLockCalcWH(string name) => fuq(name, protection.LockCalcWH);
    public void ApplyLockSelect(string name) => fuq(name, protection.LockSelect);
    public void ApplyLockCustProp(string name) => fuq(name, protection.LockCustProp);
}
