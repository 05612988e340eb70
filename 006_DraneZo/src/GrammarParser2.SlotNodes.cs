/*
 * Declares nested node and parser-profile classes inside GrammarParser2. Two shapes repeat: the
 * ItemPair subclasses each hold one private object field, which their SetKey override overwrites.
 * The TableDrivenParser subclasses each have a constructor that stores an owner, a fixed position
 * number and seven static GrammarParser2 tables into inherited fields. Every profile draws all
 * seven tables from one letter group, A through M. The letters follow ascending position order, so
 * position 10 uses A and position 71 uses M.
 */
#nullable disable
internal sealed partial class GrammarParser2 : OperatorWrapper
{
  /// <summary>
  /// First of the one-slot ItemPair subclasses; the others below repeat this shape and differ only
  /// in class name and field number, with slotValue numbers running in declaration order from 1 to
  /// 48.
  /// </summary>
  private sealed class ObjectSlot1 : ItemPair
  {
    /// <summary>
    /// Only storage this class adds; it starts as null until SetKey is called.
    /// </summary>
    private object slotValue1;

    /// <summary>
    /// Despite the name, nothing is compared or hashed: the argument simply replaces the slot, so
    /// calling SetKey with "a" and then "b" leaves "b", and a null argument is stored as null
    /// without a check.
    /// </summary>
    internal override void SetKey(object value)
    {
      slotValue1 = value;
    }
  }

  private sealed class ObjectSlot2 : ItemPair
  {
    private object slotValue2;

    internal override void SetKey(object value)
    {
      slotValue2 = value;
    }
  }

  /// <summary>
  /// Only the name marks this as an identifier node; its single field accepts any object, and no
  /// type or format check happens on the way in.
  /// </summary>
  private sealed class IdentifierNode : ItemPair
  {
    private object slotValue3;

    internal override void SetKey(object value)
    {
      slotValue3 = value;
    }
  }

  private sealed class ObjectSlot4 : ItemPair
  {
    private object slotValue4;

    internal override void SetKey(object value)
    {
      slotValue4 = value;
    }
  }

  /// <summary>
  /// Holds whatever object SetKey receives; nothing here parses or converts it to a number.
  /// </summary>
  private sealed class NumberRefNode : ItemPair
  {
    private object slotValue5;

    internal override void SetKey(object value)
    {
      slotValue5 = value;
    }
  }

  private sealed class ItemNode : ItemPair
  {
    private object slotValue6;

    internal override void SetKey(object value)
    {
      slotValue6 = value;
    }
  }

  /// <summary>
  /// Configures a table-driven parser for position 63 using the K tables; constructing it performs
  /// no parsing, it only fills inherited fields.
  /// </summary>
  protected sealed class CodeProfile63 : TableDrivenParser
  {
    public CodeProfile63(IScannerOwner owner)
    {
      // The owner is kept as passed, including null, since the constructor performs no argument
      // check.
      context = owner;
      // Position numbers differ across all thirteen profiles in this class, so each number selects
      // exactly one table group.
      position = 63;
      // All seven assignments use the K suffix; keeping them from one group keeps this profile's
      // fallback, accept, character-range, token-type, flag and transition data consistent with
      // each other.
      fallbackState = GrammarParser2.ShortTableK1;
      acceptState = GrammarParser2.ShortTableK2;
      charMin = GrammarParser2.CharTableK1;
      charMax = GrammarParser2.CharTableK2;
      tokenTypes = GrammarParser2.ShortTableK3;
      stateFlags = GrammarParser2.ShortTableK4;
      transitions = GrammarParser2.JaggedShortTableK;
    }
  }

  private sealed class ObjectSlot7 : ItemPair
  {
    private object slotValue7;

    internal override void SetKey(object value)
    {
      slotValue7 = value;
    }
  }

  private sealed class ObjectSlot8 : ItemPair
  {
    private object slotValue8;

    internal override void SetKey(object value)
    {
      slotValue8 = value;
    }
  }

  private sealed class ObjectSlot9 : ItemPair
  {
    private object slotValue9;

    internal override void SetKey(object value)
    {
      slotValue9 = value;
    }
  }

  /// <summary>
  /// Separate type from JoinNode2 further down, with its own field, so a value set on one instance
  /// type never shows up on the other.
  /// </summary>
  private sealed class JoinNode : ItemPair
  {
    private object slotValue10;

    internal override void SetKey(object value)
    {
      slotValue10 = value;
    }
  }

  /// <summary>
  /// Position 10 pairs with the A tables, the lowest position with the first letter; the class-name
  /// number matches the position here and in the other CodeProfile classes.
  /// </summary>
  protected sealed class CodeProfile10 : TableDrivenParser
  {
    public CodeProfile10(IScannerOwner owner)
    {
      context = owner;
      position = 10;
      fallbackState = GrammarParser2.ShortTableA1;
      acceptState = GrammarParser2.ShortTableA2;
      charMin = GrammarParser2.CharTableA1;
      charMax = GrammarParser2.CharTableA2;
      tokenTypes = GrammarParser2.ShortTableA3;
      stateFlags = GrammarParser2.ShortTableA4;
      transitions = GrammarParser2.JaggedShortTableA;
    }
  }

  /// <summary>
  /// Holds a single object despite the name; any left and right parts would have to travel inside
  /// that one value.
  /// </summary>
  private sealed class BinaryNode : ItemPair
  {
    private object slotValue11;

    internal override void SetKey(object value)
    {
      slotValue11 = value;
    }
  }

  private sealed class MemberAccessNode : ItemPair
  {
    private object slotValue12;

    internal override void SetKey(object value)
    {
      slotValue12 = value;
    }
  }

  /// <summary>
  /// Named differently from the CodeProfile classes but built the same way: position 21 with the C
  /// group.
  /// </summary>
  protected sealed class ClauseTester : TableDrivenParser
  {
    public ClauseTester(IScannerOwner owner)
    {
      context = owner;
      position = 21;
      fallbackState = GrammarParser2.ShortTableC1;
      acceptState = GrammarParser2.ShortTableC2;
      charMin = GrammarParser2.CharTableC1;
      charMax = GrammarParser2.CharTableC2;
      tokenTypes = GrammarParser2.ShortTableC3;
      stateFlags = GrammarParser2.ShortTableC4;
      transitions = GrammarParser2.JaggedShortTableC;
    }
  }

  protected sealed class CodeProfile44 : TableDrivenParser
  {
    public CodeProfile44(IScannerOwner owner)
    {
      context = owner;
      position = 44;
      fallbackState = GrammarParser2.ShortTableH1;
      acceptState = GrammarParser2.ShortTableH2;
      charMin = GrammarParser2.CharTableH1;
      charMax = GrammarParser2.CharTableH2;
      tokenTypes = GrammarParser2.ShortTableH3;
      stateFlags = GrammarParser2.ShortTableH4;
      transitions = GrammarParser2.JaggedShortTableH;
    }
  }

  /// <summary>
  /// Same one-field shape; the condition value is whatever object SetKey last received.
  /// </summary>
  private sealed class ConditionNode : ItemPair
  {
    private object slotValue13;

    internal override void SetKey(object value)
    {
      slotValue13 = value;
    }
  }

  private sealed class ObjectSlot14 : ItemPair
  {
    private object slotValue14;

    internal override void SetKey(object value)
    {
      slotValue14 = value;
    }
  }

  private sealed class ObjectSlot15 : ItemPair
  {
    private object slotValue15;

    internal override void SetKey(object value)
    {
      slotValue15 = value;
    }
  }

  private sealed class ObjectSlot16 : ItemPair
  {
    private object slotValue16;

    internal override void SetKey(object value)
    {
      slotValue16 = value;
    }
  }

  private sealed class ObjectSlot17 : ItemPair
  {
    private object slotValue17;

    internal override void SetKey(object value)
    {
      slotValue17 = value;
    }
  }

  /// <summary>
  /// Position 65 uses the L group, just above K at 63.
  /// </summary>
  protected sealed class CodeProfile65 : TableDrivenParser
  {
    public CodeProfile65(IScannerOwner owner)
    {
      context = owner;
      position = 65;
      fallbackState = GrammarParser2.ShortTableL1;
      acceptState = GrammarParser2.ShortTableL2;
      charMin = GrammarParser2.CharTableL1;
      charMax = GrammarParser2.CharTableL2;
      tokenTypes = GrammarParser2.ShortTableL3;
      stateFlags = GrammarParser2.ShortTableL4;
      transitions = GrammarParser2.JaggedShortTableL;
    }
  }

  private sealed class ListNode : ItemPair
  {
    private object slotValue18;

    internal override void SetKey(object value)
    {
      slotValue18 = value;
    }
  }

  /// <summary>
  /// Stores the literal value as given; no parsing or boxing is done in this class.
  /// </summary>
  private sealed class LiteralNode : ItemPair
  {
    private object slotValue19;

    internal override void SetKey(object value)
    {
      slotValue19 = value;
    }
  }

  /// <summary>
  /// Holds whatever object arrives through SetKey; this class performs no negation or sign handling
  /// of its own.
  /// </summary>
  private sealed class NegativeLiteralNode : ItemPair
  {
    private object slotValue20;

    internal override void SetKey(object value)
    {
      slotValue20 = value;
    }
  }

  private sealed class ArrayNode : ItemPair
  {
    private object slotValue21;

    internal override void SetKey(object value)
    {
      slotValue21 = value;
    }
  }

  private sealed class ObjectSlot22 : ItemPair
  {
    private object slotValue22;

    internal override void SetKey(object value)
    {
      slotValue22 = value;
    }
  }

  /// <summary>
  /// Position 71 is the highest here and takes the last letter, M.
  /// </summary>
  protected sealed class CodeProfile71 : TableDrivenParser
  {
    public CodeProfile71(IScannerOwner owner)
    {
      context = owner;
      position = 71;
      fallbackState = GrammarParser2.ShortTableM1;
      acceptState = GrammarParser2.ShortTableM2;
      charMin = GrammarParser2.CharTableM1;
      charMax = GrammarParser2.CharTableM2;
      tokenTypes = GrammarParser2.ShortTableM3;
      stateFlags = GrammarParser2.ShortTableM4;
      transitions = GrammarParser2.JaggedShortTableM;
    }
  }

  private sealed class FromNode : ItemPair
  {
    private object slotValue23;

    internal override void SetKey(object value)
    {
      slotValue23 = value;
    }
  }

  private sealed class ContainerNode : ItemPair
  {
    private object slotValue24;

    internal override void SetKey(object value)
    {
      slotValue24 = value;
    }
  }

  /// <summary>
  /// Distinct from JoinNode: each has its own private field and SetKey override.
  /// </summary>
  private sealed class JoinNode2 : ItemPair
  {
    private object slotValue25;

    internal override void SetKey(object value)
    {
      slotValue25 = value;
    }
  }

  private sealed class ComparisonNode : ItemPair
  {
    private object slotValue26;

    internal override void SetKey(object value)
    {
      slotValue26 = value;
    }
  }

  /// <summary>
  /// Position 26 pairs with the D group even though the class name carries no number.
  /// </summary>
  protected sealed class ArgumentRule : TableDrivenParser
  {
    public ArgumentRule(IScannerOwner owner)
    {
      context = owner;
      position = 26;
      fallbackState = GrammarParser2.ShortTableD1;
      acceptState = GrammarParser2.ShortTableD2;
      charMin = GrammarParser2.CharTableD1;
      charMax = GrammarParser2.CharTableD2;
      tokenTypes = GrammarParser2.ShortTableD3;
      stateFlags = GrammarParser2.ShortTableD4;
      transitions = GrammarParser2.JaggedShortTableD;
    }
  }

  /// <summary>
  /// Position 29 with the E group, the next step after D at 26.
  /// </summary>
  protected sealed class BlockRule : TableDrivenParser
  {
    public BlockRule(IScannerOwner owner)
    {
      context = owner;
      position = 29;
      fallbackState = GrammarParser2.ShortTableE1;
      acceptState = GrammarParser2.ShortTableE2;
      charMin = GrammarParser2.CharTableE1;
      charMax = GrammarParser2.CharTableE2;
      tokenTypes = GrammarParser2.ShortTableE3;
      stateFlags = GrammarParser2.ShortTableE4;
      transitions = GrammarParser2.JaggedShortTableE;
    }
  }

  private sealed class ObjectSlot27 : ItemPair
  {
    private object slotValue27;

    internal override void SetKey(object value)
    {
      slotValue27 = value;
    }
  }

  private sealed class ObjectSlot28 : ItemPair
  {
    private object slotValue28;

    internal override void SetKey(object value)
    {
      slotValue28 = value;
    }
  }

  /// <summary>
  /// Keeps one value only; there is no separate key and value pair despite the base type's name.
  /// </summary>
  private sealed class KeyedNode : ItemPair
  {
    private object slotValue29;

    internal override void SetKey(object value)
    {
      slotValue29 = value;
    }
  }

  private sealed class ElementNode : ItemPair
  {
    private object slotValue30;

    internal override void SetKey(object value)
    {
      slotValue30 = value;
    }
  }

  private sealed class BlockNode : ItemPair
  {
    private object slotValue31;

    internal override void SetKey(object value)
    {
      slotValue31 = value;
    }
  }

  private sealed class ObjectSlot32 : ItemPair
  {
    private object slotValue32;

    internal override void SetKey(object value)
    {
      slotValue32 = value;
    }
  }

  private sealed class OperandNode : ItemPair
  {
    private object slotValue33;

    internal override void SetKey(object value)
    {
      slotValue33 = value;
    }
  }

  private sealed class AttributeNode : ItemPair
  {
    private object slotValue34;

    internal override void SetKey(object value)
    {
      slotValue34 = value;
    }
  }

  private sealed class ColumnNode : ItemPair
  {
    private object slotValue35;

    internal override void SetKey(object value)
    {
      slotValue35 = value;
    }
  }

  private sealed class ObjectSlot36 : ItemPair
  {
    private object slotValue36;

    internal override void SetKey(object value)
    {
      slotValue36 = value;
    }
  }

  private sealed class ObjectSlot37 : ItemPair
  {
    private object slotValue37;

    internal override void SetKey(object value)
    {
      slotValue37 = value;
    }
  }

  private sealed class ObjectSlot38 : ItemPair
  {
    private object slotValue38;

    internal override void SetKey(object value)
    {
      slotValue38 = value;
    }
  }

  private sealed class ObjectSlot39 : ItemPair
  {
    private object slotValue39;

    internal override void SetKey(object value)
    {
      slotValue39 = value;
    }
  }

  /// <summary>
  /// Position 32 with the F group, placed between E at 29 and G at 41.
  /// </summary>
  protected sealed class CodeProfile32 : TableDrivenParser
  {
    public CodeProfile32(IScannerOwner owner)
    {
      context = owner;
      position = 32;
      fallbackState = GrammarParser2.ShortTableF1;
      acceptState = GrammarParser2.ShortTableF2;
      charMin = GrammarParser2.CharTableF1;
      charMax = GrammarParser2.CharTableF2;
      tokenTypes = GrammarParser2.ShortTableF3;
      stateFlags = GrammarParser2.ShortTableF4;
      transitions = GrammarParser2.JaggedShortTableF;
    }
  }

  protected sealed class ClauseRule : TableDrivenParser
  {
    public ClauseRule(IScannerOwner owner)
    {
      context = owner;
      position = 59;
      fallbackState = GrammarParser2.ShortTableI1;
      acceptState = GrammarParser2.ShortTableI2;
      charMin = GrammarParser2.CharTableI1;
      charMax = GrammarParser2.CharTableI2;
      tokenTypes = GrammarParser2.ShortTableI3;
      stateFlags = GrammarParser2.ShortTableI4;
      transitions = GrammarParser2.JaggedShortTableI;
    }
  }

  /// <summary>
  /// Separate type from FromNode, each with its own field, so the two cannot be told apart by
  /// contents alone, only by their type.
  /// </summary>
  private sealed class FromClauseNode : ItemPair
  {
    private object slotValue40;

    internal override void SetKey(object value)
    {
      slotValue40 = value;
    }
  }

  private sealed class ObjectSlot41 : ItemPair
  {
    private object slotValue41;

    internal override void SetKey(object value)
    {
      slotValue41 = value;
    }
  }

  private sealed class ObjectSlot42 : ItemPair
  {
    private object slotValue42;

    internal override void SetKey(object value)
    {
      slotValue42 = value;
    }
  }

  private sealed class ObjectSlot43 : ItemPair
  {
    private object slotValue43;

    internal override void SetKey(object value)
    {
      slotValue43 = value;
    }
  }

  private sealed class ObjectSlot44 : ItemPair
  {
    private object slotValue44;

    internal override void SetKey(object value)
    {
      slotValue44 = value;
    }
  }

  /// <summary>
  /// Position 14 takes the B group, second after A at 10.
  /// </summary>
  protected sealed class CodeProfile14 : TableDrivenParser
  {
    public CodeProfile14(IScannerOwner owner)
    {
      context = owner;
      position = 14;
      fallbackState = GrammarParser2.ShortTableB1;
      acceptState = GrammarParser2.ShortTableB2;
      charMin = GrammarParser2.CharTableB1;
      charMax = GrammarParser2.CharTableB2;
      tokenTypes = GrammarParser2.ShortTableB3;
      stateFlags = GrammarParser2.ShortTableB4;
      transitions = GrammarParser2.JaggedShortTableB;
    }
  }

  /// <summary>
  /// Position 41 with the G group; like the other profiles, its constructor only assigns fields and
  /// does no selection work itself.
  /// </summary>
  protected sealed class ChoiceSelector : TableDrivenParser
  {
    public ChoiceSelector(IScannerOwner owner)
    {
      context = owner;
      position = 41;
      fallbackState = GrammarParser2.ShortTableG1;
      acceptState = GrammarParser2.ShortTableG2;
      charMin = GrammarParser2.CharTableG1;
      charMax = GrammarParser2.CharTableG2;
      tokenTypes = GrammarParser2.ShortTableG3;
      stateFlags = GrammarParser2.ShortTableG4;
      transitions = GrammarParser2.JaggedShortTableG;
    }
  }

  private sealed class DeclarationNode : ItemPair
  {
    private object slotValue45;

    internal override void SetKey(object value)
    {
      slotValue45 = value;
    }
  }

  private sealed class ObjectSlot46 : ItemPair
  {
    private object slotValue46;

    internal override void SetKey(object value)
    {
      slotValue46 = value;
    }
  }

  /// <summary>
  /// A single object field stands for the whole list; no collection type is enforced here.
  /// </summary>
  private sealed class NameListNode : ItemPair
  {
    private object slotValue47;

    internal override void SetKey(object value)
    {
      slotValue47 = value;
    }
  }

  protected sealed class CodeProfile61 : TableDrivenParser
  {
    public CodeProfile61(IScannerOwner owner)
    {
      context = owner;
      position = 61;
      fallbackState = GrammarParser2.ShortTableJ1;
      acceptState = GrammarParser2.ShortTableJ2;
      charMin = GrammarParser2.CharTableJ1;
      charMax = GrammarParser2.CharTableJ2;
      tokenTypes = GrammarParser2.ShortTableJ3;
      stateFlags = GrammarParser2.ShortTableJ4;
      transitions = GrammarParser2.JaggedShortTableJ;
    }
  }

  private sealed partial class ExpressionNode : ItemPair
  {
    /// <summary>
    /// Same single-object-field shape as the slot classes; this declaration of ExpressionNode adds
    /// the field but no SetKey override.
    /// </summary>
    private object slotValue48;
  }
}
