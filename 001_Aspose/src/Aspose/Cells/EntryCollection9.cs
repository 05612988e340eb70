/*
 * Keeps the ChartBuilder items of one owner in a list. ResolveScaled creates each builder from the
 * collection's context and a scale value, then registers it. SortedItems returns a new list
 * ordered by angle without changing the stored order.
 */
using System.Collections;

namespace Aspose.Cells;

internal sealed class EntryCollection9 : ItemCollectionBase
{
    internal EntryCollection9(ChartElement A_0, DataPoint A_1)
        : base(A_0, A_1)
    {
    }

    internal ChartSeries Root()
    {
        return (ChartSeries)(object)base.owner;
    }

    public ChartBuilder ItemAt(int A_0)
    {
        // An index outside 0 to Count-1 returns null instead of throwing; with three items, index
        // 3 gives null.
        if (A_0 < 0 || A_0 > Count - 1)
        {
            return null;
        }

        return (ChartBuilder)base.InnerList[A_0];
    }

    internal ChartContext2 Parent()
    {
        return (ChartContext2)(object)base.context;
    }

    private int AddItem(ChartBuilder A_0)
    {
        // The builder is already in the list when SetChart and then OnInitialize run. The return
        // value is its index.
        base.InnerList.Add((object)A_0);
        A_0.SetChart(this);
        A_0.OnInitialize();
        return base.InnerList.Count - 1;
    }

    public override DrawingObject ResolveScaled(double A_0)
    {
        ChartBuilder builder = new ChartBuilder((ChartElement)(ChartContext2)(object)base.context, A_0);
        AddItem(builder);
        return builder;
    }

    internal ArrayList SortedItems()
    {
        ArrayList arrayList = new ArrayList();
        for (int i = 0; i < base.InnerList.Count; i++)
        {
            ChartBuilder builder = ItemAt(i);
            if (i == 0)
            {
                arrayList.Add((object)builder);
                continue;
            }

            // This is an insertion sort. Because the test is strictly greater, equal angles keep
            // their stored order: angles 30, 10, 30 give 10, then the first 30, then the second
            // 30.
            bool flag = false;
            for (int j = 0; j < arrayList.Count; j++)
            {
                if (((ChartBuilder)arrayList[j]).GetAngle() > builder.GetAngle())
                {
                    arrayList.Insert(j, (object)builder);
                    flag = true;
                    break;
                }
            }

            // No larger angle was found, so the builder goes at the end.
            if (!flag)
            {
                arrayList.Add((object)builder);
            }
        }

        return arrayList;
    }
}
