/// <summary>
/// Value holding three operands that IIndexedStore callers reach through keys 5120, 4608 and 5632;
/// SetItem ignores unknown keys and GetItem returns null for them. Clone marks the object it gets
/// from the shared PermissionGate as frozen, after which SetItem does nothing, though the direct
/// setters still write. Equality compares the three operands by reference identity, and the hash
/// combines their own hash codes, so equal nodes always hash alike. The nested Factory2 creates
/// empty nodes and passes existing Node6 values through ApplyResult untouched.
/// </summary>
internal sealed class Node6 : Value2, IIndexedStore
{
    private bool isFrozen;
    private Value2 primaryOperand;
    private Value2 secondaryOperand;
    private Value2 tertiaryOperand;
    private static PermissionGate gate = new PermissionGate();

    public void SetItem(int index, Value2 value, bool flag) {
        // A frozen node silently drops writes through this path, and no error is raised.
        if (isFrozen) {
            return;
        }
        if (index == 5120) {
            SetPrimaryOperand(value, flag);
            return;
        }
        if (index == 4608) {
            SetSecondaryOperand(value);
            return;
        }
        if (index == 5632) {
            SetTertiaryOperand(value, flag);
        }
    }

    public Value2 GetItem(int index) {
        if (index == 5120) {
            return GetPrimaryOperand();
        }
        if (index == 4608) {
            return GetSecondaryOperand();
        }
        if (index == 5632) {
            return GetTertiaryOperand();
        }
        return null;
    }

    public void SetPrimaryOperand(Value2 value, bool flag) {
        primaryOperand = value;
    }

    protected void SetSecondaryOperand(Value2 value) {
        secondaryOperand = value;
    }

    public void SetTertiaryOperand(Value2 value, bool flag) {
        tertiaryOperand = value;
    }

    public Value2 GetPrimaryOperand() {
        return primaryOperand;
    }

    public Value2 GetSecondaryOperand() {
        return secondaryOperand;
    }

    public Value2 GetTertiaryOperand() {
        return tertiaryOperand;
    }

    public override string ToString() {
        // Each operand's text sits between decoded separators; a null AsObject result adds
        // nothing, but every operand must be set because AsObject is called on each one.
        string[] parts = new string[7];
        parts[0] = StringDecoder2.GetString(1579545645);
        parts[1] = GetPrimaryOperand().AsObject()?.ToString();
        parts[2] = StringDecoder2.GetString(1579545658);
        parts[3] = GetSecondaryOperand().AsObject()?.ToString();
        parts[4] = StringDecoder2.GetString(1579545792);
        parts[5] = GetTertiaryOperand().AsObject()?.ToString();
        parts[6] = StringDecoder2.GetString(1580709332);
        return string.Concat(parts);
    }

    public override Node6 Clone() {
        Node6 copy = (Node6)gate.Filter(this);
        copy.isFrozen = true;
        return copy;
    }

    public override object AsObject() {
        return this;
    }

    public override bool Equals(object obj) {
        if (ReferenceEquals(this, obj)) {
            return true;
        }
        Node6 other = obj as Node6;
        if (other == null) {
            return false;
        }
        return ReferenceEquals(other.secondaryOperand, secondaryOperand)
            && ReferenceEquals(other.primaryOperand, primaryOperand)
            && ReferenceEquals(other.tertiaryOperand, tertiaryOperand);
    }

    public override int GetHashCode() {
        // Starts at 17 and multiplies by 37 per operand, in the same order Equals checks them,
        // counting a null operand as 0.
        int hash = 17;
        hash = 37 * hash + (secondaryOperand == null ? 0 : secondaryOperand.GetHashCode());
        hash = 37 * hash + (primaryOperand == null ? 0 : primaryOperand.GetHashCode());
        hash = 37 * hash + (tertiaryOperand == null ? 0 : tertiaryOperand.GetHashCode());
        return hash;
    }

    internal sealed class Factory2 : SlotTable2
    {
        public override Value2 ResolveSelf() {
            return new Node6();
        }

        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node) {
            if (value is Node6) {
                return value;
            }
            return base.ApplyResult(value, context, node);
        }

        public override object Clone() {
            // MemberwiseClone makes a shallow copy of the factory.
            return MemberwiseClone();
        }
    }
}
