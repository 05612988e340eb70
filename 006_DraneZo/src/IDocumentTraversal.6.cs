/*
 * Declares COM-visible factories for node iterators and tree walkers that start from a bbm root.
 */
using System.Runtime.InteropServices; using System;
/// <summary>
/// Each factory has three overloads. They add a long whatToShow and then an rpa filter, in that
/// order, and all overloads of one factory share one qpj name.
/// </summary>
[ComVisible(true), obd(ooi.InterfaceIsIInspectable), qvm] internal interface IDocumentTraversal { [qpj("createNodeIterator")] tpj CreateNodeIterator(bbm root); [qpj("createNodeIterator")] tpj CreateNodeIterator(bbm root, long whatToShow); [qpj("createNodeIterator")] tpj CreateNodeIterator(bbm root, long whatToShow, rpa filter); [qpj("createTreeWalker")] abnb CreateTreeWalker(bbm root); [qpj("createTreeWalker")] abnb CreateTreeWalker(bbm root, long whatToShow); [qpj("createTreeWalker")] abnb CreateTreeWalker(bbm root, long whatToShow, rpa filter); }
