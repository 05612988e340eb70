/*
 * Represents a border-radius value made of four corner pairs plus a kind byte. The public
 * constructors build kind 0 values with explicit corners. The private constructor builds the three
 * shared instances of kind 1, 2 and 3. Every equality path, typed, object and both operators, ends
 * in AreEqual.
 */
using System;
using GalnoRas.Editor;

internal sealed partial class BorderRadius2 : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<BorderRadius2>

{
    public const string Name = "border-radius";

    private readonly byte kind;
    private NodePair topLeft;
    private NodePair topRight;
    private NodePair bottomRight;
    private NodePair bottomLeft;

    public BorderRadius2() { kind = 0; topLeft = topRight = bottomRight = bottomLeft = NodePair.Default; }

    /// <summary>
    /// Sets only the kind. The corner fields keep their type's default, not NodePair.Default as the
    /// parameterless constructor assigns.
    /// </summary>
    private BorderRadius2(byte kind) { this.kind = kind; }

    public BorderRadius2(NodePair first, NodePair second, NodePair third, NodePair fourth) { kind = 0; topLeft = first; topRight = second; bottomRight = third; bottomLeft = fourth; }

    public static readonly BorderRadius2 Uniform = new BorderRadius2(1);
    public static readonly BorderRadius2 Pair = new BorderRadius2(2);
    public static readonly BorderRadius2 Individual = new BorderRadius2(3);
    public bool Equals(BorderRadius2 other) { return AreEqual(this, other); }

    public override bool Equals(object obj)
    {
        if (obj == null) { return false; }

        return (obj is BorderRadius2) && AreEqual(this, (BorderRadius2)obj);
    }

    public static bool operator ==(BorderRadius2 left, BorderRadius2 right) { return AreEqual(left, right); }
    public static bool operator !=(BorderRadius2 left, BorderRadius2 right) { return !AreEqual(left, right); }
}
