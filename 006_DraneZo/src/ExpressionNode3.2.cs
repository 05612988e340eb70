/// <summary>
/// Abstract node that accepts a text format and clones itself into a new node.
/// </summary>
internal abstract class ExpressionNode3 { public abstract void Accept(TextFormat format); public abstract ExpressionNode3 Clone(); }
