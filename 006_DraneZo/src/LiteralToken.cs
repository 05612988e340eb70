using System;
using System.Text.RegularExpressions;
using System.Numerics;

internal sealed class LiteralToken : Node2
{
#region 成员变量
/// <summary>
/// GetBooleanValue compares by value, so boolean literals need not hold one of these exact boxes. A
/// separately boxed true reads as true.
/// </summary>
static readonly object BoxedTrue = true;
static readonly object BoxedFalse = false;
private TokenType2 kind;
private Object value;
private string text;
private qfc regexSource;
#endregion
#region 构造函数
internal LiteralToken(TokenType2 kind, Object value, string text) : base(NodeKind3.Literal) {
    SetKind(kind);
    SetValue(value);
    SetText(text);
}

/// <summary>
/// Pattern and flags are kept apart from value, which GetRegex casts to Regex.
/// </summary>
public LiteralToken(string pattern, string flags, Object value, string text) : this(TokenType2.RegularExpression, value, text) {
    SetRegexSource(new qfc(pattern, flags));
}
#endregion
#region 成员函数
public TokenType2 GetKind() {
    return this.kind;
}
private void SetKind(TokenType2 kind) {
    this.kind = kind;
}

public Object GetValue() {
    return this.value;
}
private void SetValue(Object value) {
    this.value = value;
}

public string GetText() {
    return this.text;
}
private void SetText(string text) {
    this.text = text;
}

public qfc GetRegexSource() {
    return this.regexSource;
}
private void SetRegexSource(qfc source) {
    this.regexSource = source;
}

/// <summary>
/// If the expression has a string literal value then we get the value.
/// </summary>
public string GetStringValue() {
    // A string-kind token with a null value also yields null.
    if (GetValue() != null) {
        if (GetKind() == TokenType2.StringLiteral) {
            return (string)GetValue();
        }
    }
    return null;
}

/// <summary>
/// If the expression has a boolean literal value then we get the value.
/// </summary>
public bool? GetBooleanValue() {
    if (GetKind() != TokenType2.BooleanLiteral) {
        return null;
    }
    return BoxedTrue.Equals(GetValue());
}

/// <summary>
/// If the expression has a numeric literal value then we get the value.
/// </summary>
public double? GetNumberValue() {
    if (GetKind() != TokenType2.NumericLiteral) {
        return null;
    }
    // Unboxing requires a boxed double; a boxed int or long throws.
    return (double)GetValue();
}

/// <summary>
/// If the expression has a regular expression literal value
/// then we get the value.
/// </summary>
public Regex GetRegex() {
    if (GetKind() != TokenType2.RegularExpression) {
        return null;
    }
    return (Regex)GetValue();
}

/// <summary>
/// If the expression has a bigint literal value then we get the
/// value.
/// </summary>
public BigInteger GetBigInteger() {
    // Other kinds return zero, which looks the same as a zero literal.
    if (GetKind() != TokenType2.BigIntLiteral) {
        return BigInteger.Zero;
    }
    return (BigInteger)GetValue();
}
#endregion
#region 方法
internal override Node3 __ndeeeae1bfbc0cbadef85789b(ref VisitorHost.VisitorState state) {
    return null;
}
protected internal override object Visit(NodeVisitor4 visitor) {
    return visitor.__n1640456a5dd9d4baf4958f0c(this);
}
#endregion
}
