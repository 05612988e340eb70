/*
 * Matches the names of its two operands ordinally against two fixed pairs. One pair yields
 * index.efcm.fivn(null) and the other a per-module marker, while any other pair goes to
 * ThrowHelper2.ThrowNotImplemented.
 */
using System;

internal sealed class ContextSelector : ExpressionBase
{
    /// <summary>
    /// On first use for a module, the marker is filled with fiti's key/value pairs, registered,
    /// then stored with SetMarker, so later calls return that same object.
    /// </summary>
    protected override object Resolve(EvaluationContext2 index) { var operands = (BinaryOperandPair)gsjn; if (string.Equals(operands.GetLeft().blsm(), StringDecoder2.GetString(1580650739), StringComparison.Ordinal) && string.Equals(operands.GetRight().blsm(), StringDecoder2.GetString(1580434782), StringComparison.Ordinal)) return index.efcm.fivn(null); else if (string.Equals(operands.GetLeft().blsm(), StringDecoder2.GetString(1580384174), StringComparison.Ordinal) && string.Equals(operands.GetRight().blsm(), StringDecoder2.GetString(1580670483), StringComparison.Ordinal)) { var module = (ModuleSymbol)index.efcm.fiub().fhlk; var marker = module.GetMarker(); if (marker == null) { marker = index.efcm.fiuc().dasf().glys().bglv(0); foreach (var pair in index.efcm.fiti.__n97965c19d93f9e5fb24b7dee(module)) marker.fknr(pair.Key, pair.Value); index.efcm.fiti.__n2057c7a8d7735332a7d043a6(marker, module); module.SetMarker(marker); } return marker; } else { ThrowHelper2.ThrowNotImplemented(null); return null; } } }
