/*
 * Models a polygon setting as a fill rule plus a list of points that always holds at least one
 * point. Both constructors and SetFillRule accept only defined FillRule values. SerializeDefault
 * writes the points comma-separated with an optional evenodd prefix. Every equality entry point
 * funnels into AreEqual, which compares the rule, the point count and each point in order.
 */
using System;
using System.ComponentModel;
using System.Text;

internal sealed class Polygon : IOptionalSetting, IDefaultValue, IEquatable<IDefaultValue>, IEquatable<Polygon> {
    /// <summary>
    /// The one-point constructor leaves this at the enum's default value.
    /// </summary>
    private FillRule fillRule;

    private readonly NonEmptyList<Point> points;

    public Polygon(Point point) {
        this.points = new NonEmptyList<Point>(point);
    }

    public Polygon(FillRule fillRule, Point point) {
        if (!Enum.IsDefined(typeof(FillRule), fillRule)) {
            throw new InvalidEnumArgumentException("fillRule", (int)fillRule, typeof(FillRule));
        }

        this.fillRule = fillRule;
        this.points = new NonEmptyList<Point>(point);
    }

    public FillRule GetFillRule() {
        return this.fillRule;
    }

    public void SetFillRule(FillRule value) {
        if (!Enum.IsDefined(typeof(FillRule), value)) {
            throw new InvalidEnumArgumentException("value", (int)value, typeof(FillRule));
        }

        this.fillRule = value;
    }

    /// <summary>
    /// Returns the stored list itself, so any change made through it affects equality and
    /// serialization.
    /// </summary>
    public NonEmptyList<Point> GetPoints() {
        return this.points;
    }

    public bool IsDefault {
        get {
            // True only for a NonZero rule with exactly one point that is itself default.
            return this.fillRule == FillRule.NonZero && this.points.GetCount() == 1 && this.points.GetFirst().IsDefault;
        }
    }

    /// <summary>
    /// Example: points P and Q with EvenOdd give "evenodd, P, Q", where P and Q are each point's
    /// own SerializeDefault text; with NonZero the prefix is empty. The pooled builder goes back
    /// through Release, whose result supplies the point list.
    /// </summary>
    public string SerializeDefault() {
        StringBuilder stringBuilder = StringBuilderPool.Acquire();
        stringBuilder.Append(this.points.GetFirst().SerializeDefault());
        for (int i = 1; i < this.points.GetCount(); i++) {
            stringBuilder.Append(", ");
            stringBuilder.Append(this.points[i].SerializeDefault());
        }

        return string.Format("{0}{1}", (this.fillRule == FillRule.EvenOdd) ? "evenodd, " : string.Empty, StringBuilderPool.Release(stringBuilder));
    }

    private static bool AreEqual(Polygon first, Polygon second) {
        // Identical references, including two nulls, count as equal before any field is read.
        if (ReferenceEquals(first, second)) {
            return true;
        }

        if (ReferenceEquals(first, null) || ReferenceEquals(second, null)) {
            return false;
        }

        if (first.fillRule != second.fillRule) {
            return false;
        }

        if (first.points.GetCount() != second.points.GetCount()) {
            return false;
        }

        // Order matters: the same points in another order compare unequal.
        for (int i = 0; i < first.points.GetCount(); i++) {
            Point point = first.points[i];
            Point other = second.points[i];
            if (point != other) {
                return false;
            }
        }

        return true;
    }

    public bool Equals(Polygon other) {
        return AreEqual(this, other);
    }

    public bool Equals(IDefaultValue other) {
        // A non-Polygon argument becomes null here and so compares unequal.
        var polygon = other as Polygon;
        return AreEqual(this, polygon);
    }

    public bool MatchesDefault(IOptionalSetting setting) {
        var polygon = setting as Polygon;
        return AreEqual(this, polygon);
    }

    public override bool Equals(object obj) {
        var polygon = obj as Polygon;
        return AreEqual(this, polygon);
    }

    public static bool operator ==(Polygon left, Polygon right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(Polygon left, Polygon right) {
        return !AreEqual(left, right);
    }
}
