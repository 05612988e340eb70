/*
 * Implements a stack-driven copy operator whose behaviour depends on the operand types found. With
 * an integer operand it duplicates that many stack entries. With two arrays, two tables, two text
 * segments or two drawing states, the first operand fetched is the target and the second is the
 * source. The source's contents are written into the target, and the result is pushed. Any other
 * operand combination is reported through SendError.
 */
using System;
using System.Drawing;
using System.Linq;

#nullable disable

#pragma warning disable CS1591, CS0419, CS0105, CS1573, CS1570, CS0067, CS8618, CS0169, CS0649, CS3001

[Serializable]
internal sealed class ArrayCopyOperation : ArrayOperationBase
{
  public override string GetKindName() => StringDecoder2.GetString(1580454527);

  public override bool Process(ExecutionContext context)
  {
    if (context.CheckOperandTypes(typeof (IntegerValue6)))
    {
      int count = context.PeekSsp().GetIntValue();
      // The count must lie between 0 and GetCount(). For example, a count of 3 with only 2 entries
      // available sends an error and duplicates nothing.
      if (count < 0 || count > context.GetCount())
        ProtocolMessage.SendError(context, new LabelProvider12());
      else
        context.DuplicateTopN(count);
    }
    else if (context.CheckOperandTypes(typeof (ArrayNode), typeof (ArrayNode)))
    {
      ArrayNode target = context.PeekAnb();
      ArrayNode source = context.PeekAnb();
      if (target.Count() < source.Count())
      {
        // A shorter target is rejected except when the target has 256 elements and the source has
        // 257. In that case only the first 256 source elements are copied.
        if (target.Count() == 256 && source.Count() == 257)
        {
          for (int index = 0; index < 256; ++index)
            target.SetElement(index, source.GetElement(index));
          // PayloadNode2 targets are sliced through Slice2 rather than the general Slice.
          if ((object) target is PayloadNode2)
            context.Push((ProtocolMessage) ((PayloadNode2) (object) target).Slice2(0, 256));
          else
            context.Push((ProtocolMessage) target.Slice(0, 256));
        }
        else
          ProtocolMessage.SendError(context, new LabelProvider12());
      }
      else
      {
        // Only the target's leading elements are overwritten, and the pushed value is a slice of
        // source length. For example, a 10-element target with a 4-element source has elements 0–3
        // replaced, and a 4-element slice is pushed.
        for (int index = 0; index < source.Count(); ++index)
          target.SetElement(index, source.GetElement(index));
        if ((object) target is PayloadNode2)
          context.Push((ProtocolMessage) ((PayloadNode2) (object) target).Slice2(0, source.Count()));
        else
          context.Push((ProtocolMessage) target.Slice(0, source.Count()));
      }
    }
    else if (context.CheckOperandTypes(typeof (ConfigTable), typeof (ConfigTable)))
    {
      ConfigTable target = context.PeekByi();
      ConfigTable source = context.PeekByi();
      // When the source is a FontDictionary, the supplied target is discarded. A fresh
      // FontDictionary sized to the source's entry count receives the copy instead.
      if (source is FontDictionary)
      {
        FontDictionary fontDictionary = new FontDictionary((OrderedMap<ProtocolMessage, ProtocolMessage>) new OrderedMap<ProtocolMessage, ProtocolMessage>(source.EntryCount()), context.GetDocument());
        target = (ConfigTable) fontDictionary;
      }
      source.CopyTo2(target);
      context.Push((ProtocolMessage) target);
    }
    else if (context.CheckOperandTypes(typeof (TextSegment2), typeof (TextSegment2)))
    {
      TextSegment2 target = context.PeekAbei();
      TextSegment2 source = context.PeekAbei();
      // The target text must be at least as long as the source, or an error is sent.
      if (target.Size() < source.Size())
      {
        ProtocolMessage.SendError(context, new LabelProvider12());
      }
      else
      {
        for (int index = 0; index < source.Size(); ++index)
          target.SetChar(index, source.CharAt(index));
        context.Push((ProtocolMessage) target.Slice(0, source.Size()));
      }
    }
    else if (context.CheckOperandTypes(typeof (DrawingState), typeof (DrawingState)))
    {
      DrawingState target = context.PeekHec();
      DrawingState source = context.PeekHec();
      source.CopyTo(target);
      context.Push((ProtocolMessage) target);
    }
    else
      ProtocolMessage.SendError(context, new NameOnlyHandler());
    // Returns true on every path, including the error paths.
    return true;
  }
}
