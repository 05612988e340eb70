/*
 * Declares the result cells and two table-driven state machines nested inside ExpressionParser2.
 * Each cell derives from SlotPair and keeps one private Checkpoint behind overridden GetValue and
 * SetValue. Code that only knows SlotPair can therefore store and fetch a checkpoint on any cell.
 * Most cells also add one public LinkNN field that holds a typed value beside the checkpoint. The
 * overrides never touch those Link fields, so saving a checkpoint and saving a value are two
 * separate steps. The two Column classes derive from StateMachineBase, and their constructors bind
 * an owning parser, a numeric id and seven tables from static members of ExpressionParser2.
 */
using System.Collections.Generic;

internal sealed partial class ExpressionParser2 : ProxyNode {
    private sealed partial class ArgumentListResult : SlotPair {
        /// <summary>
        /// GetValue hands back cellValue01 with no check or conversion. It returns whatever
        /// SetValue stored last, or the field's default value if SetValue has not run yet.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue01; }
        /// <summary>
        /// SetValue overwrites cellValue01 and keeps no earlier value. After two calls, only the
        /// second checkpoint can be read back.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue01 = value; }
    }

    /// <summary>
    /// Pairs a Node in Link02 with its own checkpoint. Writing one leaves the other unchanged, so
    /// setting a new checkpoint through SetValue does not reset Link02.
    /// </summary>
    private sealed class ValueResult : SlotPair {
        public Node Link02;
        /// <summary>
        /// The checkpoint is private, so outside code reaches it only through the two overrides
        /// below, via a SlotPair reference or this class.
        /// </summary>
        private Checkpoint cellValue02;

        /// <summary>
        /// SpecialName sets a metadata flag on the method. The method is still an ordinary
        /// override, and calls through SlotPair reach it by normal virtual dispatch.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue02; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue02 = value; }
    }

    /// <summary>
    /// Has the same shape as ValueResult but carries Link03. Each cell class declares its own
    /// checkpoint field, so instances of different cell types never share checkpoint storage.
    /// </summary>
    private sealed class BitwiseAndResult : SlotPair {
        public Node Link03;
        private Checkpoint cellValue03;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue03; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue03 = value; }
    }

    /// <summary>
    /// Carries only a checkpoint and no Link field. The only state it holds is what GetValue and
    /// SetValue move in and out.
    /// </summary>
    private sealed class AssignmentBuilder : SlotPair {
        private Checkpoint cellValue04;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue04; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue04 = value; }
    }

    /// <summary>
    /// Holds a Node in Link05 next to its checkpoint. A cell starts with both fields at their
    /// defaults until a caller assigns them.
    /// </summary>
    private sealed class Cell05 : SlotPair {
        public Node Link05;
        private Checkpoint cellValue05;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue05; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue05 = value; }
    }

    /// <summary>
    /// Carries a Node in Link06 and a separate checkpoint in cellValue06. The overrides below touch
    /// only the checkpoint.
    /// </summary>
    private sealed class BitwiseXorNoInResult : SlotPair {
        public Node Link06;
        private Checkpoint cellValue06;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue06; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue06 = value; }
    }

    /// <summary>
    /// Unlike the other Node-holding cells, this one carries a whole List of Node values.
    /// </summary>
    private sealed class Cell07 : SlotPair {
        /// <summary>
        /// Link07 holds a reference to a List, not a copy. Code that assigns it and code that reads
        /// it share the same list object, so an item added through one is seen through the other.
        /// Until it is assigned, the field is null.
        /// </summary>
        public List<Node> Link07;
        private Checkpoint cellValue07;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue07; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue07 = value; }
    }

    /// <summary>
    /// Has no typed payload, only the checkpoint reached through the overrides.
    /// </summary>
    private sealed class Cell08 : SlotPair {
        private Checkpoint cellValue08;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue08; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue08 = value; }
    }

    /// <summary>
    /// Carries a bool instead of an object reference.
    /// </summary>
    private sealed class BooleanResult : SlotPair {
        /// <summary>
        /// A new cell reads false here. A caller cannot tell an unassigned Link09 from an
        /// explicitly stored false without tracking that separately.
        /// </summary>
        public bool Link09;
        private Checkpoint cellValue09;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue09; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue09 = value; }
    }

    /// <summary>
    /// Holds a Node in Link10 next to its own checkpoint.
    /// </summary>
    private sealed class ArgumentNode : SlotPair {
        public Node Link10;
        private Checkpoint cellValue10;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue10; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue10 = value; }
    }

    /// <summary>
    /// Holds a Node in Link11. Like every cell here, its checkpoint is set only through SetValue.
    /// </summary>
    private sealed class Cell11 : SlotPair {
        public Node Link11;
        private Checkpoint cellValue11;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue11; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue11 = value; }
    }

    /// <summary>
    /// Holds only a checkpoint, like AssignmentBuilder and Cell08.
    /// </summary>
    private sealed class Cell12 : SlotPair {
        private Checkpoint cellValue12;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue12; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue12 = value; }
    }

    /// <summary>
    /// A state machine whose only code is this constructor. It points the fields inherited from
    /// StateMachineBase at a fixed set of static tables.
    /// </summary>
    protected sealed class Column01 : StateMachineBase {
        public Column01(ParserBase parser) {
            // The parser argument is stored without a null check. Whatever is passed in becomes
            // owner.
            owner = parser;
            // Each Column gets its own id: 57 here and 58 in Column02.
            parserId = 57;
            // This column uses ShortTable01 to ShortTable05 and CharTable01 to CharTable02, always
            // in the same field order. Column02 uses the next numbers in each series. Swapping two
            // assignments would pair a field with the wrong table without any compile-time error,
            // as long as the types still match.
            fallbackStates = ExpressionParser2.ShortTable01;
            acceptStates = ExpressionParser2.ShortTable02;
            minChars = ExpressionParser2.CharTable01;
            maxChars = ExpressionParser2.CharTable02;
            accepts = ExpressionParser2.ShortTable03;
            baseOffsets = ExpressionParser2.ShortTable04;
            transitions = ExpressionParser2.ShortTable05;
        }
    }

    /// <summary>
    /// Carries an ItemBase3 in Link14 together with its checkpoint.
    /// </summary>
    private sealed class AssignmentResult : SlotPair {
        public ItemBase3 Link14;
        private Checkpoint cellValue14;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue14; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue14 = value; }
    }

    /// <summary>
    /// Holds only a checkpoint, with no typed value beside it.
    /// </summary>
    private sealed class AtomResult : SlotPair {
        private Checkpoint cellValue15;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue15; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue15 = value; }
    }

    /// <summary>
    /// Holds a Node in Link16 next to its checkpoint.
    /// </summary>
    private sealed class Cell16 : SlotPair {
        public Node Link16;
        private Checkpoint cellValue16;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue16; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue16 = value; }
    }

    /// <summary>
    /// Link17 is typed as RtfGroup, so only that type or values convertible to it can be stored.
    /// </summary>
    private sealed class Cell17 : SlotPair {
        public RtfGroup Link17;
        private Checkpoint cellValue17;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue17; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue17 = value; }
    }

    /// <summary>
    /// Holds a Node in Link18 next to its checkpoint.
    /// </summary>
    private sealed class Cell18 : SlotPair {
        public Node Link18;
        private Checkpoint cellValue18;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue18; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue18 = value; }
    }

    /// <summary>
    /// Cell19 is declared public, while the other cells here are private. Code outside
    /// ExpressionParser2 that can see the parser can name this type and read or write Link19
    /// directly.
    /// </summary>
    public sealed class Cell19 : SlotPair {
        public NodeList4 Link19;
        private Checkpoint cellValue19;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue19; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue19 = value; }
    }

    /// <summary>
    /// Link20 is typed as IPropertyHolder and is stored beside its own checkpoint.
    /// </summary>
    private sealed class Cell20 : SlotPair {
        public IPropertyHolder Link20;
        private Checkpoint cellValue20;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue20; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue20 = value; }
    }

    /// <summary>
    /// Carries a BlockNode5 in Link21. Cell34 uses the same payload type, but the two are separate
    /// classes, so one cannot stand in for the other.
    /// </summary>
    private sealed class BlockResult : SlotPair {
        public BlockNode5 Link21;
        private Checkpoint cellValue21;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue21; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue21 = value; }
    }

    /// <summary>
    /// One of several cells with an ItemBase3 payload, along with AssignmentResult, Cell25, Cell26,
    /// Cell33 and others. Each one has its own checkpoint field.
    /// </summary>
    private sealed class Cell22 : SlotPair {
        public ItemBase3 Link22;
        private Checkpoint cellValue22;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue22; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue22 = value; }
    }

    /// <summary>
    /// Link23 is typed as KeyRef and is kept beside the checkpoint.
    /// </summary>
    private sealed class Cell23 : SlotPair {
        public KeyRef Link23;
        private Checkpoint cellValue23;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue23; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue23 = value; }
    }

    /// <summary>
    /// Link24 is typed as NamedTarget and is kept beside the checkpoint.
    /// </summary>
    private sealed class Cell24 : SlotPair {
        public NamedTarget Link24;
        private Checkpoint cellValue24;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue24; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue24 = value; }
    }

    /// <summary>
    /// Holds an ItemBase3 in Link25 and has its own checkpoint.
    /// </summary>
    private sealed class Cell25 : SlotPair {
        public ItemBase3 Link25;
        private Checkpoint cellValue25;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue25; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue25 = value; }
    }

    /// <summary>
    /// Holds an ItemBase3 in Link26 and has its own checkpoint.
    /// </summary>
    private sealed class Cell26 : SlotPair {
        public ItemBase3 Link26;
        private Checkpoint cellValue26;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue26; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue26 = value; }
    }

    /// <summary>
    /// The second state machine. Its constructor matches Column01's step for step, but it uses a
    /// different id and table set.
    /// </summary>
    protected sealed class Column02 : StateMachineBase {
        public Column02(ParserBase parser) {
            owner = parser;
            // The value 58 sets this column apart from Column01, which uses 57. Both are assigned
            // only here, in the constructors.
            parserId = 58;
            // The tables follow on from Column01: ShortTable06 to ShortTable10 and CharTable03 to
            // CharTable04, in the same field order.
            fallbackStates = ExpressionParser2.ShortTable06;
            acceptStates = ExpressionParser2.ShortTable07;
            minChars = ExpressionParser2.CharTable03;
            maxChars = ExpressionParser2.CharTable04;
            accepts = ExpressionParser2.ShortTable08;
            baseOffsets = ExpressionParser2.ShortTable09;
            transitions = ExpressionParser2.ShortTable10;
        }
    }

    /// <summary>
    /// Holds a Node in Link28 next to its checkpoint.
    /// </summary>
    private sealed class Cell28 : SlotPair {
        public Node Link28;
        private Checkpoint cellValue28;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue28; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue28 = value; }
    }

    /// <summary>
    /// Link29 is typed as ScoreRef and is kept beside the checkpoint.
    /// </summary>
    private sealed class CallResult : SlotPair {
        public ScoreRef Link29;
        private Checkpoint cellValue29;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue29; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue29 = value; }
    }

    /// <summary>
    /// Link30 is typed as TypeReference and is kept beside the checkpoint.
    /// </summary>
    private sealed class Cell30 : SlotPair {
        public TypeReference Link30;
        private Checkpoint cellValue30;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue30; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue30 = value; }
    }

    /// <summary>
    /// Holds a Node in Link31 next to its checkpoint.
    /// </summary>
    private sealed class Cell31 : SlotPair {
        public Node Link31;
        private Checkpoint cellValue31;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue31; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue31 = value; }
    }

    /// <summary>
    /// Carries an AccessorKind in Link32 instead of a Node.
    /// </summary>
    private sealed class AccessorNode : SlotPair {
        public AccessorKind Link32;
        private Checkpoint cellValue32;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue32; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue32 = value; }
    }

    /// <summary>
    /// Holds an ItemBase3 in Link33 and has its own checkpoint.
    /// </summary>
    private sealed class Cell33 : SlotPair {
        public ItemBase3 Link33;
        private Checkpoint cellValue33;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue33; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue33 = value; }
    }

    /// <summary>
    /// Carries a BlockNode5, the same payload type as BlockResult.
    /// </summary>
    private sealed class Cell34 : SlotPair {
        public BlockNode5 Link34;
        private Checkpoint cellValue34;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue34; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue34 = value; }
    }

    /// <summary>
    /// Carries a ConfigEntry2 in Link35. Cell54 uses the same payload type as a separate class.
    /// </summary>
    private sealed class Cell35 : SlotPair {
        public ConfigEntry2 Link35;
        private Checkpoint cellValue35;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue35; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue35 = value; }
    }

    /// <summary>
    /// Link36 shares its declared type, IPropertyHolder, with Cell20's Link20.
    /// </summary>
    private sealed class BinaryResult : SlotPair {
        public IPropertyHolder Link36;
        private Checkpoint cellValue36;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue36; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue36 = value; }
    }

    /// <summary>
    /// Holds only a checkpoint, with no typed value beside it.
    /// </summary>
    private sealed class Cell37 : SlotPair {
        private Checkpoint cellValue37;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue37; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue37 = value; }
    }

    /// <summary>
    /// Holds a Node in Link38 next to its checkpoint.
    /// </summary>
    private sealed class Cell38 : SlotPair {
        public Node Link38;
        private Checkpoint cellValue38;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue38; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue38 = value; }
    }

    /// <summary>
    /// Holds a Node in Link39 next to its checkpoint.
    /// </summary>
    private sealed class Cell39 : SlotPair {
        public Node Link39;
        private Checkpoint cellValue39;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue39; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue39 = value; }
    }

    /// <summary>
    /// Carries an ItemBase3 in Link40 together with its checkpoint.
    /// </summary>
    private sealed class ArgumentListNode : SlotPair {
        public ItemBase3 Link40;
        private Checkpoint cellValue40;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue40; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue40 = value; }
    }

    /// <summary>
    /// Link41 is typed as LiteralNode and is kept beside the checkpoint.
    /// </summary>
    private sealed class Cell41 : SlotPair {
        public LiteralNode Link41;
        private Checkpoint cellValue41;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue41; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue41 = value; }
    }

    /// <summary>
    /// Carries an ItemBase3 in Link42 together with its checkpoint.
    /// </summary>
    private sealed class ArgumentResult : SlotPair {
        public ItemBase3 Link42;
        private Checkpoint cellValue42;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue42; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue42 = value; }
    }

    /// <summary>
    /// Carries a numeric payload as a double.
    /// </summary>
    private sealed class Cell43 : SlotPair {
        /// <summary>
        /// A new cell reads 0.0 here until Link43 is assigned. An unset value looks the same as a
        /// stored zero.
        /// </summary>
        public double Link43;
        private Checkpoint cellValue43;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue43; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue43 = value; }
    }

    /// <summary>
    /// Holds a Node in Link44 next to its checkpoint.
    /// </summary>
    private sealed class Cell44 : SlotPair {
        public Node Link44;
        private Checkpoint cellValue44;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue44; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue44 = value; }
    }

    /// <summary>
    /// Holds an ItemBase3 in Link45 and has its own checkpoint.
    /// </summary>
    private sealed class Cell45 : SlotPair {
        public ItemBase3 Link45;
        private Checkpoint cellValue45;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue45; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue45 = value; }
    }

    /// <summary>
    /// Holds a Node in Link46 next to its checkpoint.
    /// </summary>
    private sealed class Cell46 : SlotPair {
        public Node Link46;
        private Checkpoint cellValue46;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue46; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue46 = value; }
    }

    /// <summary>
    /// Link47 is typed as AttributeList3 and is kept beside the checkpoint.
    /// </summary>
    private sealed class Cell47 : SlotPair {
        public AttributeList3 Link47;
        private Checkpoint cellValue47;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue47; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue47 = value; }
    }

    /// <summary>
    /// Holds an ItemBase3 in Link48 and has its own checkpoint.
    /// </summary>
    private sealed class Cell48 : SlotPair {
        public ItemBase3 Link48;
        private Checkpoint cellValue48;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue48; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue48 = value; }
    }

    /// <summary>
    /// Link49 is typed as ChildRef and is kept beside the checkpoint.
    /// </summary>
    private sealed class Cell49 : SlotPair {
        public ChildRef Link49;
        private Checkpoint cellValue49;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue49; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue49 = value; }
    }

    /// <summary>
    /// Holds a Node in Link50 next to its checkpoint.
    /// </summary>
    private sealed class Cell50 : SlotPair {
        public Node Link50;
        private Checkpoint cellValue50;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue50; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue50 = value; }
    }

    /// <summary>
    /// Holds a Node in Link51 next to its checkpoint.
    /// </summary>
    private sealed class Cell51 : SlotPair {
        public Node Link51;
        private Checkpoint cellValue51;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue51; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue51 = value; }
    }

    /// <summary>
    /// Holds an ItemBase3 in Link52 and has its own checkpoint.
    /// </summary>
    private sealed class Cell52 : SlotPair {
        public ItemBase3 Link52;
        private Checkpoint cellValue52;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue52; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue52 = value; }
    }

    /// <summary>
    /// Holds only a checkpoint, with no typed value beside it.
    /// </summary>
    private sealed class Cell53 : SlotPair {
        private Checkpoint cellValue53;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue53; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue53 = value; }
    }

    /// <summary>
    /// Carries a ConfigEntry2 in Link54, the same payload type as Cell35.
    /// </summary>
    private sealed class Cell54 : SlotPair {
        public ConfigEntry2 Link54;
        private Checkpoint cellValue54;

        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetValue() { return cellValue54; }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetValue(Checkpoint value) { cellValue54 = value; }
    }

    private sealed partial class AnnotationNode : SlotPair {
        /// <summary>
        /// Link55 is public and typed as ItemBase3, so any code that can reach an AnnotationNode
        /// instance can read or replace it.
        /// </summary>
        public ItemBase3 Link55;
        /// <summary>
        /// Private to AnnotationNode, so only that class's own members can read or write this
        /// checkpoint.
        /// </summary>
        private Checkpoint cellValue55;
    }
}
