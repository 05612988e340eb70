/*
 * Builds a marker reference from one of two sources. From named entries, it reads an integer
 * priority and two optional flow nodes. From a numeric value, it reads only the priority.
 */
using System;
/// <summary>
/// Any missing key leaves its field at the default, so priority stays 0 and each node stays null.
/// Priority comes from parsing the entry's text with Convert.ToInt32, so non-numeric text throws.
/// </summary>
internal sealed class MarkerReference:ScopedNodeBase{private int priority;private IFlowNode primaryNode;private IFlowNode secondaryNode;public MarkerReference(PdfObject source, INode2 parent):base(source,parent,0){INamedNodeCollection entries=source.__n60ce7a6f460d0f6727ed136b();if(entries.Contains(StringTable5.Lookup(-844124959))){priority=System.Convert.ToInt32(entries[StringTable5.Lookup(-844124959)].ToString());}if(entries.Contains(StringTable5.Lookup(-844306720))){primaryNode=entries[StringTable5.Lookup(-844306720)].__nbad25f458777881a9093bb20();}if(entries.Contains(StringTable5.Lookup(-844462977))){secondaryNode=entries[StringTable5.Lookup(-844462977)].__nbad25f458777881a9093bb20();}}public MarkerReference(INumericValue value,INode2 parent):base(value,parent,0){priority=value.GetInt();}public int GetPriority(){return priority;}public IFlowNode GetPrimaryNode(){return primaryNode;}public IFlowNode GetSecondaryNode(){return secondaryNode;}}
