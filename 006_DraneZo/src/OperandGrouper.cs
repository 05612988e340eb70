/*
 * Sorts a record's operands into three named sections, returned under the same three names
 * GetSectionNames lists. Codes below are the values of __n54dca1c3202ebde8329b1d6a(). A first
 * record with code 35 is handled on its own. Otherwise the operand list is split at its first
 * code-4 item, and each side is sorted by whether an item has code 36.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class OperandGrouper : GroupingRule
{
    public override string GetTypeName()
    {
        return StringTable.bcuv(516197206);
    }

    public override ElementKind GetKind()
    {
        return ElementKind.OperandGroup;
    }

    public override bool GetIsHidden()
    {
        return false;
    }

    public override List<string> GetSectionNames()
    {
        return new List<string>() { StringTable.bcuv(516256769), StringTable.bcuv(516256869), StringTable.bcuv(516256892) };
    }

    protected override Dictionary<string, IList<IRecordValue>> __n512d6aeda7ff5233d907aad3(GroupContext context, IRecordValue record)
    {
        var sequenceForUncertain = new List<IRecordValue>() as IList<IRecordValue>;
        var sequenceForText = new List<IRecordValue>() as IList<IRecordValue>;
        var sequenceForImage = new List<IRecordValue>() as IList<IRecordValue>;
        // A record with no previous record and code 35 returns early: it appears in all three
        // sections when its lowercased description equals a table string; otherwise all three
        // sections are empty.
        if (record.GetPrevious() == null)
        {
            if (record.__n54dca1c3202ebde8329b1d6a() == 35)
            {
                if (record.GetDescription().ToLowerInvariant() == StringTable.bcuv(516007341))
                {
                    sequenceForUncertain.Add(record);
                    sequenceForText.Add(record);
                    sequenceForImage.Add(record);
                }
                return new Dictionary<string, IList<IRecordValue>>() { { StringTable.bcuv(516256769), sequenceForUncertain }, { StringTable.bcuv(516256869), sequenceForText }, { StringTable.bcuv(516256892), sequenceForImage } };
            }
        }

        IRecordValue[] cqArtifactZX = OperandSource.cvdg(record).ToArray();
        // Items before the first code-4 item; the code-4 item itself goes to no section. With no
        // code-4 item everything lands here and the uncertain section stays empty. Example: codes
        // 1, 36, 4, 2, 36 give text [1], image [36, 36] and uncertain [2].
        var artifactPartZX = cqArtifactZX.TakeWhile(l => l.__n54dca1c3202ebde8329b1d6a() != 4).ToList();
        List<IRecordValue> lastPartOfZX = new List<IRecordValue>();
        if (artifactPartZX.Count() < cqArtifactZX.Length)
        {
            lastPartOfZX = cqArtifactZX.Skip(artifactPartZX.Count() + 1).ToList();
        }
        foreach (var item in artifactPartZX)
        {
            if (item.__n54dca1c3202ebde8329b1d6a() == 36)
            {
                sequenceForImage.Add(item);
            }
            else
            {
                sequenceForText.Add(item);
            }
        }
        foreach (var item in lastPartOfZX)
        {
            if (item.__n54dca1c3202ebde8329b1d6a() == 36)
            {
                sequenceForImage.Add(item);
            }
            else
            {
                sequenceForUncertain.Add(item);
            }
        }

        return new Dictionary<string, IList<IRecordValue>>() { { StringTable.bcuv(516256769), sequenceForUncertain }, { StringTable.bcuv(516256869), sequenceForText }, { StringTable.bcuv(516256892), sequenceForImage } };
    }
}
