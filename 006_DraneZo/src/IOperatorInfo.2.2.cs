/*
 * Describes an operator and its inline, closed, paint and clip flags, plus prefix and suffix
 * strings.
 */
using DraneZo;

internal interface IOperatorInfo : IDocumentContext5 {
Operator GetOperator();
bool IsInline();
bool IsClosed();
bool IsPaint();
bool IsClip();
string GetPrefix();
string GetSuffix();
}
