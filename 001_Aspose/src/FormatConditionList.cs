/// <summary>
/// Keeps ChartSeriesNode items in the base InnerList in insertion order. FindRow creates a node of
/// the given type, sets three of its indices to the current count and appends it, so the nth node
/// created this way gets index n. AddCondition appends a node unchanged. GetRows flattens all
/// nodes' data points, and GetMaxFormulaCount and GetDimension compute maximums over the nodes.
/// </summary>
internal sealed class FormatConditionList : DataPointCollectionBase {
    internal FormatConditionList(ChartElement workSheetCollection) : base(workSheetCollection) {
        this.primaryItems = new System.Collections.Generic.List<CategoryLabel>();
        this.secondaryItems = new System.Collections.Generic.List<CategoryLabel>();
    }

    internal ChartSeriesNode GetConditionAt(int pageIndex) {
        // An index out of range throws, as does an item that is not a ChartSeriesNode.
        return (ChartSeriesNode)this.InnerList[pageIndex];
    }

    public override DataPoint FindRow(ChartType2 hPageBreakType) {
        var worksheetPageBreak = new ChartSeriesNode((ChartTitle)this.owner, this, hPageBreakType);
        // With three items already present, the new node gets 3 for all three indices.
        worksheetPageBreak.aqgj(this.Count);
        worksheetPageBreak.aqgn(this.Count);
        worksheetPageBreak.aqff(this.Count);
        this.InnerList.Add(worksheetPageBreak);
        return worksheetPageBreak;
    }

    internal void AddCondition(ChartSeriesNode pb) {
        this.InnerList.Add(pb);
    }

    internal int GetMaxFormulaCount() {
        var num = 0;
        for (var i = 0; i < this.Count; i++) {
            num = System.Math.Max(num, this[i].aqfl().Count);
        }

        return num;
    }

    internal override System.Collections.ArrayList GetRows() {
        var arrayList = new System.Collections.ArrayList();
        for (var i = 0; i < this.InnerList.Count; i++) {
            var worksheetPageBreak = this.GetConditionAt(i);
            for (var j = 0; j < worksheetPageBreak.GetDataPoints().Count; j++) {
                arrayList.Add(worksheetPageBreak.GetDataPoints()[j]);
            }
        }

        return arrayList;
    }

    internal int GetDimension() {
        var num = this.InnerList.Count;
        foreach (ChartSeriesNode worksheetPageBreak in this.InnerList) {
            // The result is at least the item count, so two items where one has aqfe 5 give 6.
            if (worksheetPageBreak.aqfe() + 1 > num) {
                num = worksheetPageBreak.aqfe() + 1;
            }

            // Only nodes of type 75 also raise the result through aqfa.
            if (worksheetPageBreak.GetChartType() == (ChartType2)75 && num < worksheetPageBreak.aqfa() + 1) {
                num = worksheetPageBreak.aqfa() + 1;
            }
        }

        return num;
    }
}
