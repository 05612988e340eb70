/*
 * Rule for a TValue applied to tvh targets. It offers CanApply and two Accepts checks, one against
 * a source target and one against a toe member. It also offers Apply, ApplyConverted between two
 * Types, Update, Bind with a source Type, and Unbind.
 */
using System;
using System.Collections.Concurrent;

using System.Diagnostics.CodeAnalysis;

internal interface IVisitorRule<TValue>
{
    bool CanApply(tvh target, TValue value);

    bool Accepts(tvh target, tvh source, TValue value);

    bool Accepts(toe member, tvh target, TValue value);

    void Apply(tvh target, TValue value);

    void ApplyConverted(tvh target, Type sourceType, Type targetType, TValue value);

    void Update(tvh target, TValue value);

    void Bind(tvh target, Type sourceType, TValue value);

    void Unbind(tvh target, TValue value);
}
