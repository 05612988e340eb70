/*
 * Declares a COM-visible expression that is evaluated on a bbm context node with an aaik resolver
 * and an object result, returning mil.
 */
using System.Collections.Generic; using System.Runtime.InteropServices; using System;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable), qpj("XPathExpression"), cvq] internal interface IXPathExpression { [qpj("evaluate")] mil Evaluate(bbm contextNode, aaik resolver, object result); }
