/*
 * Builds visual nodes from a zav source, either one at a time or into a list the caller supplies.
 * It also creates nodes, links, cells, rows and items from stream bindings or from parent eoz
 * nodes with definitions.
 */
using System.Collections.Generic;

internal interface ILayoutFactory
{
    void BuildAll(zav source, List<IVisualNode> nodes);
    IVisualNode Build(zav source);
    eoz CreateNode(StreamBinding binding, tuf definition);
    lut CreateLink(StreamBinding binding, xgd definition);
    qsd CreateCell(eoz parent, ywd definition);
    ztg CreateRow(eoz parent, eqw definition);
    ydo CreateItem(eoz parent, jwy definition, chp options);
    ydo CreateItem(eoz parent, jwy definition, jmu options);
}
