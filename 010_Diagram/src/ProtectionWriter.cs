/// <summary>
/// Writes a shape's protection cells by name. ApplyProtectionSetting maps each of twenty lock names
/// to an Apply method, and that method hands the matching Protection cell to ApplyValue.
/// RegisterProtectionProperties registers the same twenty names with GetOptions, each with one
/// MethodInvoker naming a method called "Test" followed by the lock name. Adding a lock needs a
/// switch case, an Apply method and a registration whose strings agree. The compiler does not check
/// that these names match, because the switch and the invoker rely on exact names written as
/// strings.
/// </summary>
internal sealed class ProtectionWriter : ProcessorBase
{
    private Aspose.Diagram.Protection protection;

    public ProtectionWriter(Aspose.Diagram.Protection protection, DisposableBase owner)
        : base(protection.GetNode(), owner)
    {
        // Keeps the Protection whose node was given to the base, so the Apply methods read cells
        // from that same object.
        this.protection = protection;
    }

    /// <summary>
    /// Entry point for one named cell. For example, "LockMoveX" reaches ApplyLockMoveX, which
    /// writes protection.LockMoveX.
    /// </summary>
    public void ApplyProtectionSetting(string name)
    {
        // A C# string switch compares exactly, so "lockwidth", a name with extra spaces or null
        // matches no case and is ignored without error.
        switch (name)
        {
            case "LockWidth":
                ApplyLockWidth();
                break;
            case "LockHeight":
                ApplyLockHeight();
                break;
            case "LockMoveX":
                ApplyLockMoveX();
                break;
            case "LockMoveY":
                ApplyLockMoveY();
                break;
            case "LockAspect":
                ApplyLockAspect();
                break;
            case "LockDelete":
                ApplyLockDelete();
                break;
            case "LockBegin":
                ApplyLockBegin();
                break;
            case "LockEnd":
                ApplyLockEnd();
                break;
            case "LockRotate":
                ApplyLockRotate();
                break;
            case "LockCrop":
                ApplyLockCrop();
                break;
            case "LockVtxEdit":
                ApplyLockVtxEdit();
                break;
            case "LockTextEdit":
                ApplyLockTextEdit();
                break;
            case "LockFormat":
                ApplyLockFormat();
                break;
            case "LockGroup":
                ApplyLockGroup();
                break;
            case "LockCalcWH":
                ApplyLockCalcWH();
                break;
            case "LockSelect":
                ApplyLockSelect();
                break;
            case "LockCustProp":
                ApplyLockCustProp();
                break;
            case "LockFromGroupFormat":
                ApplyLockFromGroupFormat();
                break;
            case "LockThemeColors":
                ApplyLockThemeColors();
                break;
            case "LockThemeEffects":
                ApplyLockThemeEffects();
                break;
        }
    }

    protected void RegisterProtectionProperties()
    {
        // Each registration passes a one-element invoker array. The target method is named only by
        // a string, so renaming that method would not be caught at compile time.
        GetOptions().Register("LockWidth", new MethodInvoker[] { new MethodInvoker(this, "TestLockWidth") });
        GetOptions().Register("LockHeight", new MethodInvoker[] { new MethodInvoker(this, "TestLockHeight") });
        GetOptions().Register("LockMoveX", new MethodInvoker[] { new MethodInvoker(this, "TestLockMoveX") });
        GetOptions().Register("LockMoveY", new MethodInvoker[] { new MethodInvoker(this, "TestLockMoveY") });
        GetOptions().Register("LockAspect", new MethodInvoker[] { new MethodInvoker(this, "TestLockAspect") });
        GetOptions().Register("LockDelete", new MethodInvoker[] { new MethodInvoker(this, "TestLockDelete") });
        GetOptions().Register("LockBegin", new MethodInvoker[] { new MethodInvoker(this, "TestLockBegin") });
        GetOptions().Register("LockEnd", new MethodInvoker[] { new MethodInvoker(this, "TestLockEnd") });
        GetOptions().Register("LockRotate", new MethodInvoker[] { new MethodInvoker(this, "TestLockRotate") });
        GetOptions().Register("LockCrop", new MethodInvoker[] { new MethodInvoker(this, "TestLockCrop") });
        GetOptions().Register("LockVtxEdit", new MethodInvoker[] { new MethodInvoker(this, "TestLockVtxEdit") });
        GetOptions().Register("LockTextEdit", new MethodInvoker[] { new MethodInvoker(this, "TestLockTextEdit") });
        GetOptions().Register("LockFormat", new MethodInvoker[] { new MethodInvoker(this, "TestLockFormat") });
        GetOptions().Register("LockGroup", new MethodInvoker[] { new MethodInvoker(this, "TestLockGroup") });
        GetOptions().Register("LockCalcWH", new MethodInvoker[] { new MethodInvoker(this, "TestLockCalcWH") });
        GetOptions().Register("LockSelect", new MethodInvoker[] { new MethodInvoker(this, "TestLockSelect") });
        GetOptions().Register("LockCustProp", new MethodInvoker[] { new MethodInvoker(this, "TestLockCustProp") });
        GetOptions().Register("LockFromGroupFormat", new MethodInvoker[] { new MethodInvoker(this, "TestLockFromGroupFormat") });
        GetOptions().Register("LockThemeColors", new MethodInvoker[] { new MethodInvoker(this, "TestLockThemeColors") });
        // The registrations follow the same order as the switch cases and the Apply methods below,
        // which makes the three lists easy to compare when one changes.
        GetOptions().Register("LockThemeEffects", new MethodInvoker[] { new MethodInvoker(this, "TestLockThemeEffects") });
    }

    public void ApplyLockWidth()
    {
        // Each Apply method passes the cell object itself, so ApplyValue sees whatever state that
        // cell holds at the time of the call.
        ApplyValue(protection.LockWidth);
    }

    public void ApplyLockHeight()
    {
        ApplyValue(protection.LockHeight);
    }

    public void ApplyLockMoveX()
    {
        ApplyValue(protection.LockMoveX);
    }

    public void ApplyLockMoveY()
    {
        ApplyValue(protection.LockMoveY);
    }

    public void ApplyLockAspect()
    {
        ApplyValue(protection.LockAspect);
    }

    public void ApplyLockDelete()
    {
        ApplyValue(protection.LockDelete);
    }

    public void ApplyLockBegin()
    {
        ApplyValue(protection.LockBegin);
    }

    public void ApplyLockEnd()
    {
        ApplyValue(protection.LockEnd);
    }

    public void ApplyLockRotate()
    {
        ApplyValue(protection.LockRotate);
    }

    public void ApplyLockCrop()
    {
        ApplyValue(protection.LockCrop);
    }

    public void ApplyLockVtxEdit()
    {
        ApplyValue(protection.LockVtxEdit);
    }

    public void ApplyLockTextEdit()
    {
        ApplyValue(protection.LockTextEdit);
    }

    public void ApplyLockFormat()
    {
        ApplyValue(protection.LockFormat);
    }

    public void ApplyLockGroup()
    {
        ApplyValue(protection.LockGroup);
    }

    public void ApplyLockCalcWH()
    {
        ApplyValue(protection.LockCalcWH);
    }

    public void ApplyLockSelect()
    {
        ApplyValue(protection.LockSelect);
    }

    public void ApplyLockCustProp()
    {
        ApplyValue(protection.LockCustProp);
    }

    public void ApplyLockFromGroupFormat()
    {
        ApplyValue(protection.LockFromGroupFormat);
    }

    public void ApplyLockThemeColors()
    {
        ApplyValue(protection.LockThemeColors);
    }

    public void ApplyLockThemeEffects()
    {
        ApplyValue(protection.LockThemeEffects);
    }
}
