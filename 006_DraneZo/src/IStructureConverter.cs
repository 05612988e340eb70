/*
 * Structure conversion contract: it builds an aafm list from an aais source, extracts one aafm,
 * and converts blocks, spans, runs, items, shapes and images, the last four under an ikz parent.
 */
using System.Collections.Generic;

internal interface IStructureConverter
{
    void Build(aais source, List<aafm> items);
    aafm Extract(aais source);
    ikz ConvertBlock(epg block, abpe options);
    wlc ConvertSpan(epg block, zxl span);
    yvr ConvertRun(ikz parent, bko run);
    qcm ConvertItem(ikz parent, kjb item);
    abdd ConvertShape(ikz parent, dmg geometry, aazk shape);
    abdd ConvertImage(ikz parent, dmg geometry, hfv image);
}
