/// <summary>
/// Splits node.Words, in their given order, into consecutive groups that become LabelGroup bars,
/// after replacing node.Bars. Each word is compared with every member of the open group over
/// vertical ranges whose end is extended by OverlapFactor, 0.2 of the height. If the heights are
/// within a ratio of 1.3, an overlap above 35 percent keeps the word in the group. If the heights
/// differ more, 17 percent is enough, but an OverlapHeightPercent above 90 ends the checks and
/// opens a new group. Without a match the open group is flushed, and the last group is flushed
/// after the loop.
/// </summary>
internal sealed class LineGrouper : DynamicMemberBase {
    public static double OverlapFactor;

    static LineGrouper() {
        LineGrouper.OverlapFactor = 0.2;
    }

    public LineGrouper() {
        Prepare(this);
    }

    protected static void Prepare(LineGrouper grouper) {
    }

    public static void GroupLines(ChartNode node) {
        node.Bars = new DynamicArray<object>();
        node.AttachDefaultHandler();
        DynamicArray<object> list = new DynamicArray<object>();
        WordBox previous = null;
        bool flag = false;
        double num = 0d;
        int num2 = 0;
        DynamicArray<object> words = node.Words;
        while (num2 < words.Count) {
            WordBox current = (WordBox)words[num2];
            num2++;
            if (previous != null) {
                flag = true;
                int num4 = 0;
                while (num4 < list.Count) {
                    WordBox other = (WordBox)list[num4];
                    num4++;
                    num = IntervalNode.OverlapPercent(current.Y, current.EndY + current.Height() * OverlapFactor, other.Y, other.EndY + other.Height() * OverlapFactor);
                    if (other.Height() / current.Height() > 1.3 || current.Height() / other.Height() > 1.3) {
                        if (num > 17d) {
                            flag = false;
                            break;
                        }

                        if (!(current.OverlapHeightPercent(other) > 90d)) {
                            continue;
                        }

                        break;
                    }

                    if (num > 35d) {
                        flag = false;
                        break;
                    }
                }

                if (flag) {
                    PdfDictionaryHolder.AttachSingleton(list);
                    node.AddBar(new LabelGroup(node, list));
                    list = new DynamicArray<object>();
                }
            }

            list.Add(current);
            previous = current;
        }

        if (list.Count > 0) {
            PdfDictionaryHolder.AttachSingleton(list);
            node.AddBar(new LabelGroup(node, list));
        }

        node.AttachHandler();
    }
}
