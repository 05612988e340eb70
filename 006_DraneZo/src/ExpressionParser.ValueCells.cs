internal sealed partial class ExpressionParser : NodeBinding
{
    private sealed partial class EmptySlot : PairedEndpoints
    {
        /// <summary>
        /// Returns slotValue as it stands, so it reflects the last SetFormat call.
        /// </summary>
        public override INode GetFormat()
        {
            return slotValue;
        }

        /// <summary>
        /// Overwrites the slot with no validation, and a null value is accepted.
        /// </summary>
        public override void SetFormat(INode value)
        {
            slotValue = value;
        }
    }

    /// <summary>
    /// Stores one INode through the GetFormat/SetFormat pair and also has a public ColorSpace node
    /// that these accessors never read or write.
    /// </summary>
    private sealed class ColorSpaceValueCell : PairedEndpoints
    {
        public global::TypeNode ColorSpace;
        /// <summary>
        /// Starts as null, so GetFormat returns null until SetFormat runs, and each later SetFormat
        /// replaces the earlier value.
        /// </summary>
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Uses the same single-value storage, and its public Reference node stays separate from the
    /// stored value.
    /// </summary>
    private sealed class ReferenceValueCell : PairedEndpoints
    {
        public global::TypeNode Reference;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Stores one INode, and its public IndexBase node is independent of what GetFormat returns.
    /// </summary>
    private sealed class BitwiseOrNode : PairedEndpoints
    {
        public global::TypeNode IndexBase;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Has no extra field, so the cell is only the stored INode behind the overridden accessors.
    /// </summary>
    private sealed class ArgumentNode2 : PairedEndpoints
    {
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Has no extra field; GetFormat returns the last value given to SetFormat, or null if none was
    /// given.
    /// </summary>
    private sealed class BinaryResult : PairedEndpoints
    {
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Has no extra field and uses the same last-write-wins storage as the other cells.
    /// </summary>
    private sealed class BlockNode2 : PairedEndpoints
    {
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Stores one INode and has a public Source node that is not involved in GetFormat or
    /// SetFormat.
    /// </summary>
    private sealed class ChainResult : PairedEndpoints
    {
        public global::TypeNode Source;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Stores one INode and has a public Alternate node that is separate from the stored value.
    /// </summary>
    private sealed class OperatorResult : PairedEndpoints
    {
        public global::TypeNode Alternate;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Unlike the TypeNode-carrying cells, this one holds an ElementBase5 Image, which the
    /// accessors do not touch.
    /// </summary>
    private sealed class ComparisonNode : PairedEndpoints
    {
        public ElementBase5 Image;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Has no extra field and works only through the stored INode.
    /// </summary>
    private sealed class ArrayResult : PairedEndpoints
    {
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Stores one INode and has a public Lookup node that the accessors leave alone.
    /// </summary>
    private sealed class LabValueCell : PairedEndpoints
    {
        public global::TypeNode Lookup;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// Carries an IStyleHolder Function rather than a TypeNode, and the stored INode is handled
    /// like in the other cells.
    /// </summary>
    private sealed class IccValueCell : PairedEndpoints
    {
        public IStyleHolder Function;
        private INode storedValue;

        public override INode GetFormat()
        {
            return storedValue;
        }

        public override void SetFormat(INode value)
        {
            storedValue = value;
        }
    }
}
