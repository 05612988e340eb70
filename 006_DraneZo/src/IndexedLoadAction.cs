/// <summary>
/// Indexed load for three operand shapes, checked in order: an ArrayNode or ValueList3 with an
/// integer index, a ConfigSection with a key, and a TextSegment6 with a position. Each shape either
/// pushes the item it finds or reports an error through ReportError. Execute returns true in every
/// case, including unsupported operands.
/// </summary>
[System.Serializable]
internal sealed class IndexedLoadAction : ArrayCommandBase {
    public override string ActionName() {
        return StringTable5.Lookup(-844875814);
    }

    public override bool Execute(EvalStack stack) {
        ActionTypeBase position;
        if (stack.MatchesTypes(typeof(ArrayNode), typeof(IntegerValue)) || stack.MatchesTypes(typeof(ValueList3), typeof(IntegerValue))) {
            // The index sits on top, so it is read before the container.
            IntegerValue index = stack.PeekAsIntValue();
            ValueList3 list = stack.PeekAsOperation();
            // Valid indices run from 0 to Size() − 1. For a list of 3, an index of 3 or −1 reports
            // the range error instead of pushing.
            if (index.GetInt() < 0 || index.GetInt() >= list.Size()) {
                DocumentItem.ReportError(stack, new DisplayNameProvider());
            }
            else {
                stack.Push(list.GetItem(index.GetInt()));
            }
        }
        else {
            if (stack.MatchesTypes(typeof(ConfigSection), typeof(DocumentItem))) {
                DocumentItem key = stack.__na363f19c2920322cc5935102();
                DocumentItem entry = stack.PeekAsBinding().GetEntry(key);
                if (entry == null) {
                    // A missing key reports EmptyResultMarker rather than pushing null.
                    DocumentItem.ReportError(stack, new EmptyResultMarker());
                }
                else {
                    stack.Push(entry);
                }
            }
            else {
                if (stack.MatchesTypes(typeof(TextSegment6), typeof(ActionTypeBase))) {
                    position = stack.PeekAsStringValue();
                    TextSegment6 segment = stack.PeekAsArrayRef();
                    if (position.__n2e82c5a364056870e41af94a() < 0 || position.__n2e82c5a364056870e41af94a() >= segment.GetCount()) {
                        DocumentItem.ReportError(stack, new DisplayNameProvider());
                    }
                    else {
                        // Pushes the character's code as an int rather than the character itself.
                        stack.Push((int)segment.GetCharAt(position.__n2e82c5a364056870e41af94a()));
                    }
                }
                else {
                    DocumentItem.ReportError(stack, new UnsupportedError());
                }
            }
        }
        return true;
    }
}
