/*
 * Defines the result holders that ExpressionParser fills while parsing, together with two
 * table-driven scanner setups. Most holders derive from PairedEndpoints and keep one public value
 * field of a parser-specific type next to a private INode. The GetFormat and SetFormat overrides
 * only read and write that node and never touch the value field, so the value and the node are set
 * independently. Until SetFormat runs, GetFormat returns null. ChoiceRule and
 * ExtendedPageDescriptor configure a TableDrivenScanner from static tables on ExpressionParser,
 * and they differ in ScannerId and in which table set they load. The System.Collections.Generic
 * import serves the List field of ItemListResult.
 */
using System.Collections.Generic;

internal sealed partial class ExpressionParser : NodeBinding
{
    private sealed partial class NameResult : PairedEndpoints
    {
        /// <summary>
        /// Overwrites slotValue with the argument, null included and with no check, so only the
        /// last call's node is kept.
        /// </summary>
        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs an ElementBase5 in textSource with a node. Neither override reads textSource, so
    /// either one can be present without the other.
    /// </summary>
    private sealed class ActiveItemSlot : PairedEndpoints
    {
        public ElementBase5 textSource;
        /// <summary>
        /// A reference field that nothing initializes, so it stays null from construction until the
        /// first SetFormat call. GetFormat then returns exactly the node last stored.
        /// </summary>
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Carries a StatementList in countSource alongside the node. The overrides never read or
    /// change countSource.
    /// </summary>
    private sealed class BlockResult : PairedEndpoints
    {
        public StatementList countSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a FlagSource with a node. SetFormat replaces rather than merges, so a second call
    /// discards the first node.
    /// </summary>
    private sealed class CodeSlot : PairedEndpoints
    {
        public FlagSource flagSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds a single TypeNode in nameSource. The global:: qualifier makes the name resolve from
    /// the root namespace, so a nested type called TypeNode inside ExpressionParser cannot shadow
    /// it.
    /// </summary>
    private sealed class BitwiseXorNoInNode : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds an IStyleHolder in idSource. Because the field is typed by an interface, any
    /// implementation can be stored, and it is null until assigned.
    /// </summary>
    private sealed class IdentitySlot : PairedEndpoints
    {
        public IStyleHolder idSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Uses the same layout as the other TypeNode holders: nameSource holds the value and slotValue
    /// holds the node that GetFormat returns.
    /// </summary>
    private sealed class OffsetSlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder. No constructor is declared, so a new instance starts with both
    /// nameSource and slotValue null.
    /// </summary>
    private sealed class EqualityNode : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds a SavedState in rateSource. DeclaratorResult declares the same field type under the
    /// same name.
    /// </summary>
    private sealed class HeightSlot : PairedEndpoints
    {
        public SavedState rateSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder. Both accessors are plain field access with no side effects, so
    /// repeated GetFormat calls return the same node.
    /// </summary>
    private sealed class ItemNode2 : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a DateSource, kept in colorSource, with a node.
    /// </summary>
    private sealed class ColorSlot : PairedEndpoints
    {
        public DateSource colorSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder. Nothing here validates nameSource, so a null type passes through
    /// unchanged to whatever code reads it.
    /// </summary>
    private sealed class ExpressionNode : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Carries an ElementNode7 in scoreSource together with the node.
    /// </summary>
    private sealed class OrderItemNode : PairedEndpoints
    {
        public ElementNode7 scoreSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder with the same shape as BitwiseXorNoInNode, but a separate type, so
    /// a node stored in one is not visible through the other.
    /// </summary>
    private sealed class BitwiseOrNoInNode : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Keeps an ObjectList in pathSource. IconSlot holds the same type under the same field name.
    /// </summary>
    private sealed class ArgumentListResult : PairedEndpoints
    {
        public ObjectList pathSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder. Because textSource is public and mutable, any code in
    /// ExpressionParser can replace it after the node has been set.
    /// </summary>
    private sealed class SourceSlot : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Configures a TableDrivenScanner with ScannerId 57. All seven tables are read from
    /// ExpressionParser statics, not from owner, which only becomes Context. Two instances built
    /// with different owners therefore load the same table members and differ only in their
    /// context.
    /// </summary>
    protected sealed class ChoiceRule : TableDrivenScanner
    {
        public ChoiceRule(ConfigOwner owner)
        {
            Context = owner;
            ScannerId = 57;
            StateTable = ExpressionParser.Transitions;
            EndOfInputStates = ExpressionParser.Actions;
            RangeStarts = ExpressionParser.Delimiters;
            RangeEnds = ExpressionParser.Separators;
            DefaultStates = ExpressionParser.Checks;
            ActionCodes = ExpressionParser.Offsets;
            CheckTable = ExpressionParser.Rows;
        }
    }

    /// <summary>
    /// Holds only a node and no value field, so its whole content is whatever SetFormat last
    /// stored, or null if it was never called.
    /// </summary>
    private sealed class FooterSlot : PairedEndpoints
    {
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder. Setting nameSource does not affect the node, and setting the node
    /// does not affect nameSource.
    /// </summary>
    private sealed class AdditiveResult : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder. Text and node are separate fields, so assigning one never
    /// clears the other.
    /// </summary>
    private sealed class ShowStatementNode : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ObjectList-valued holder with the same field layout as ArgumentListResult.
    /// </summary>
    private sealed class IconSlot : PairedEndpoints
    {
        public ObjectList pathSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder whose node slot, like all the others here, accepts null through
    /// SetFormat.
    /// </summary>
    private sealed class BorderSlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class CaseResult : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder. Its accessors behave exactly like CaseResult's, but the types
    /// are distinct.
    /// </summary>
    private sealed class DeclarationNode : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder that keeps its value in nameSource.
    /// </summary>
    private sealed class DelaySlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A node-only holder like FooterSlot, with no value field beside slotValue.
    /// </summary>
    private sealed class LockSlot : PairedEndpoints
    {
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder that keeps its value in nameSource.
    /// </summary>
    private sealed class KeySlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// The only holder here whose value is a collection. This class never creates itemList, so it
    /// stays null until a caller assigns one, and a null list and an empty list remain distinct
    /// states.
    /// </summary>
    private sealed class ItemListResult : PairedEndpoints
    {
        public List<global::TypeNode> itemList;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds a SavedState in rateSource, matching HeightSlot's field type and name.
    /// </summary>
    private sealed class DeclaratorResult : PairedEndpoints
    {
        public SavedState rateSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class LevelSlot : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a SerializableHolder, kept in labelSource, with a node.
    /// </summary>
    private sealed class GenericTypeResult : PairedEndpoints
    {
        public SerializableHolder labelSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Keeps a VisitableWrapper in colorSource. ColorSlot uses the same field name for a
    /// DateSource, so the field name does not tell you its type across holders.
    /// </summary>
    private sealed class BreakResult : PairedEndpoints
    {
        public VisitableWrapper colorSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds an IStyleHolder in idSource, the same field as IdentitySlot and RangeListNode.
    /// </summary>
    private sealed class LabelResult : PairedEndpoints
    {
        public IStyleHolder idSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds an IStyleHolder in idSource, the same as LabelResult.
    /// </summary>
    private sealed class RangeListNode : PairedEndpoints
    {
        public IStyleHolder idSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class AnchorSlot : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder that keeps its value in nameSource.
    /// </summary>
    private sealed class MarginSlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder with the same shape as BitwiseXorNoInNode but its own separate node
    /// slot.
    /// </summary>
    private sealed class BitwiseXorNode : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs an ItemListState, kept in bufferSource, with a node.
    /// </summary>
    private sealed class HintSlot : PairedEndpoints
    {
        public ItemListState bufferSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Configures a second scanner with ScannerId 88 from a different set of ExpressionParser
    /// statics. Its assignments mirror ChoiceRule's one for one, so any change to the properties
    /// TableDrivenScanner expects must be made in both constructors.
    /// </summary>
    protected sealed class ExtendedPageDescriptor : TableDrivenScanner
    {
        public ExtendedPageDescriptor(ConfigOwner owner)
        {
            Context = owner;
            ScannerId = 88;
            StateTable = ExpressionParser.Indices;
            EndOfInputStates = ExpressionParser.Steps;
            RangeStarts = ExpressionParser.Openers;
            RangeEnds = ExpressionParser.Closers;
            DefaultStates = ExpressionParser.Weights;
            ActionCodes = ExpressionParser.Limits;
            CheckTable = ExpressionParser.Grid;
        }
    }

    /// <summary>
    /// Holds a bool value. Unlike the reference-typed fields, flag cannot be null and reads false
    /// until set, so an unset flag looks the same as an explicit false.
    /// </summary>
    private sealed class BooleanResult : PairedEndpoints
    {
        public bool flag;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder that keeps its value in nameSource.
    /// </summary>
    private sealed class PriorityBlockSlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds a StatementList in countSource, the same as BlockResult.
    /// </summary>
    private sealed class GroupClauseNode : PairedEndpoints
    {
        public StatementList countSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a PropertyMap, kept in sourceUrl, with a node.
    /// </summary>
    private sealed class CallResult : PairedEndpoints
    {
        public PropertyMap sourceUrl;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class ArgumentResult2 : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// A TypeNode-valued holder that keeps its value in nameSource.
    /// </summary>
    private sealed class ExpiryDateSlot : PairedEndpoints
    {
        public global::TypeNode nameSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class CaptionSlot : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a ValueHolder24, kept in uweSource, with a node.
    /// </summary>
    private sealed class LimitClauseNode : PairedEndpoints
    {
        public ValueHolder24 uweSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class OperandNode2 : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a ParentNode2, kept in keySource, with a node.
    /// </summary>
    private sealed class MemberAccessResult : PairedEndpoints
    {
        public ParentNode2 keySource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs an AccessorKind, kept in linkSource, with a node.
    /// </summary>
    private sealed class AccessorResult : PairedEndpoints
    {
        public AccessorKind linkSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class AssignmentNode : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Pairs a Node11, kept in widthSource, with a node.
    /// </summary>
    private sealed class MemberResult : PairedEndpoints
    {
        public Node11 widthSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// An ElementBase5-valued holder that pairs textSource with a node.
    /// </summary>
    private sealed class DescriptionSlot : PairedEndpoints
    {
        public ElementBase5 textSource;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    /// <summary>
    /// Holds a double value. weightValue reads 0.0 until assigned, so an explicit zero weight
    /// cannot be told apart from one that was never set.
    /// </summary>
    private sealed class InitializerNode : PairedEndpoints
    {
        public double weightValue;
        private INode slotValue;

        public override INode GetFormat()
        {
            return slotValue;
        }

        public override void SetFormat(INode a)
        {
            slotValue = a;
        }
    }

    private sealed partial class EmptySlot : PairedEndpoints
    {
        /// <summary>
        /// Declares the node field alone, with no value field and no accessor override in this
        /// class body.
        /// </summary>
        private INode slotValue;
    }
}
