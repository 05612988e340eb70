/*
 * Holds one layout node: a name, a level, a score, three flags, optional column and row data, and
 * a list of child layers. Each layer holds groups of coordinate points. Besides its plain methods,
 * the node exposes its fields and methods to a dynamic-member runtime by integer member id.
 * GetFlags and GetNumberWithFlags read fields or return method bindings, GetDoubleWithFlag and
 * SetObjectWithFlag write fields, and Invoke runs a method by the id a binding carries. Ids not
 * handled here fall through to DynamicMemberBase.
 */
using System;

internal sealed class LayoutNode13 : DynamicMemberBase, IPropertySetter
{
    /// <summary>
    /// Elements are cast to SceneLayer without checks by the methods below, so any other element
    /// type makes them throw InvalidCastException.
    /// </summary>
    public DynamicArray<object> Children;
    public ResultHolder2 ColumnInfo;
    public WeightedValue4 RowInfo;
    public string Name;
    public int Level;
    public double MaxScore;
    public bool IsEnabled;
    public bool IsFinal;
    public bool IsHidden;

    public LayoutNode13()
    {
        InitializeDefaults(this);
    }

    /// <summary>
    /// Sets Level and MaxScore to -1 and clears column and row data. IsHidden is not touched here
    /// and keeps its false default.
    /// </summary>
    protected static void InitializeDefaults(LayoutNode13 node)
    {
        node.Children = new DynamicArray<object>();
        node.ColumnInfo = null;
        node.RowInfo = null;
        node.Level = -1;
        node.Name = StringDecoder2.GetString(1581161669);
        node.MaxScore = -1d;
        node.IsEnabled = false;
        node.IsFinal = false;
    }

    public bool IsFinalized()
    {
        return IsEnabled && IsFinal;
    }

    public void SetName(string name)
    {
        Name = name;
    }

    public LayoutNode13 GetState()
    {
        return this;
    }

    public double GetMaxScore()
    {
        return MaxScore;
    }

    /// <summary>
    /// Replaces any earlier column data with a fresh holder whose payload is the width.
    /// </summary>
    public void SetWidth(int width)
    {
        ColumnInfo = new ResultHolder2();
        ColumnInfo.Payload.SetValue(width);
    }

    /// <summary>
    /// Only the first layer and its first group are examined. The tree counts as empty when there
    /// are no layers, the first layer has no groups, or that group has no points, even if later
    /// layers hold points.
    /// </summary>
    public bool IsEmptyTree()
    {
        if (Children.Count == 0)
        {
            return true;
        }

        var firstLayer = (SceneLayer)Children[0];
        if (firstLayer.Groups.Count == 0)
        {
            return true;
        }

        if (((MetadataBlock3)firstLayer.Groups[0]).Points.Count == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares layer, group and point counts level by level, then each point's X and Y exactly and
    /// in order. A count mismatch returns false with no side effect. At the first differing point,
    /// however, MaxScore is raised to this node's Y: with MaxScore -1, points (4, 9) against (4,
    /// 11) leave MaxScore at 9. A null other throws.
    /// </summary>
    public bool HasSameGeometry(LayoutNode13 other)
    {
        if (Children.Count != other.Children.Count)
        {
            return false;
        }

        for (int layerIndex = 0; layerIndex < Children.Count; layerIndex++)
        {
            var layer = (SceneLayer)Children[layerIndex];
            var otherLayer = (SceneLayer)other.Children[layerIndex];
            if (layer.Groups.Count != otherLayer.Groups.Count)
            {
                return false;
            }

            for (int groupIndex = 0; groupIndex < layer.Groups.Count; groupIndex++)
            {
                var group = (MetadataBlock3)layer.Groups[groupIndex];
                var otherGroup = (MetadataBlock3)otherLayer.Groups[groupIndex];
                if (group.Points.Count != otherGroup.Points.Count)
                {
                    return false;
                }

                for (int pointIndex = 0; pointIndex < group.Points.Count; pointIndex++)
                {
                    var point = (CoordinatePair)group.Points[pointIndex];
                    var otherPoint = (CoordinatePair)otherGroup.Points[pointIndex];
                    if (point.X != otherPoint.X || point.Y != otherPoint.Y)
                    {
                        MaxScore = Math.Max(MaxScore, point.Y);
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Replaces the row data with a new holder that carries the weight and the width. It also
    /// resets Name to the same default that InitializeDefaults uses.
    /// </summary>
    public void SetScale(int width, double weight)
    {
        RowInfo = new WeightedValue4();
        RowInfo.Weight = weight;
        RowInfo.Holder.Payload.SetValue(width);
        Name = StringDecoder2.GetString(1581161669);
    }

    /// <summary>
    /// Needs at least one child, since the last index is Count - 1.
    /// </summary>
    public SceneLayer GetLastChild()
    {
        return (SceneLayer)Children[Children.Count - 1];
    }

    /// <summary>
    /// Joins fixed pieces with Name, then the formatted column payload if present. Next come the
    /// row weight rounded down to an int (2.7 gives 2) and its payload if present, and finally each
    /// layer's signature in order.
    /// </summary>
    public string Describe()
    {
        string text = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579422624), Name), StringDecoder2.GetString(1580689435));

        if (ColumnInfo != null)
        {
            string column = StringOps.Concat(StringDecoder2.GetString(1579422282), StringDecoder2.GetString(1579422295));
            column = StringOps.Concat(column, ColumnInfo.Payload.Format());
            column = StringOps.Concat(column, StringDecoder2.GetString(1579421962));
            column = StringOps.Concat(column, StringDecoder2.GetString(1579422327));
            text = StringOps.Concat(text, column);
        }

        if (RowInfo != null)
        {
            string row = StringOps.Concat(StringDecoder2.GetString(1579422211), StringOps.ToText((int)Math.Floor(RowInfo.Weight)));
            row = StringOps.Concat(row, StringDecoder2.GetString(1580689435));
            row = StringOps.Concat(row, StringDecoder2.GetString(1579422266));
            row = StringOps.Concat(row, StringDecoder2.GetString(1579422406));
            row = StringOps.Concat(row, RowInfo.Holder.Payload.Format());
            row = StringOps.Concat(row, StringDecoder2.GetString(1579421962));
            row = StringOps.Concat(row, StringDecoder2.GetString(1579422433));
            row = StringOps.Concat(row, StringDecoder2.GetString(1579422348));
            text = StringOps.Concat(text, row);
        }

        for (int index = 0; index < Children.Count; index++)
        {
            text = StringOps.Concat(text, ((SceneLayer)Children[index]).BuildSignature());
        }

        return StringOps.Concat(text, StringDecoder2.GetString(1579422366));
    }

    /// <summary>
    /// Numeric writes by member id: the MaxScore id stores the value as is, and the Level id
    /// truncates it toward zero (3.9 becomes 3). Both return the incoming value.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int memberId, double value, bool flag)
    {
        switch (memberId)
        {
            case 1540199681:
                MaxScore = value;
                return value;
            case 1717616342:
                Level = (int)value;
                return value;
            default:
                return base.GetDoubleWithFlag(name, memberId, value, flag);
        }
    }

    /// <summary>
    /// General writes by member id. Scalar fields are converted through StringOps, object fields
    /// are cast, so a value of the wrong type makes the cast throw. The incoming value is returned
    /// unchanged.
    /// </summary>
    public override object SetObjectWithFlag(string name, int memberId, object value, bool flag)
    {
        switch (memberId)
        {
            case 1978760336:
                IsHidden = StringOps.ToBoolean(value);
                return value;
            case 1615703417:
                IsFinal = StringOps.ToBoolean(value);
                return value;
            case 2088424637:
                IsEnabled = StringOps.ToBoolean(value);
                return value;
            case 1540199681:
                MaxScore = (double)StringOps.ToNumber(value);
                return value;
            case 1717616342:
                Level = StringOps.ToInt32(value);
                return value;
            case 1126467494:
                Name = StringOps.ToText(value);
                return value;
            case 4000953:
                RowInfo = (WeightedValue4)value;
                return value;
            case 1277544538:
                ColumnInfo = (ResultHolder2)value;
                return value;
            case 1776602250:
                // Children is resolved from the dynamic object through DynamicArray rather than
                // cast directly.
                Children = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            default:
                return base.SetObjectWithFlag(name, memberId, value, flag);
        }
    }

    /// <summary>
    /// Reads by member id. Field ids return the field, and method ids return a TargetMethodBinding
    /// holding this node, a name and the same id, so a later Invoke with that id runs the method.
    /// IsFinalized has two ids: 846118613 returns its result directly and 946633004 returns a
    /// binding.
    /// </summary>
    public override object GetFlags(string name, int memberId, bool flagA, bool flagB, bool flagC)
    {
        switch (memberId)
        {
            case 4000953:
                return RowInfo;
            case 207609411:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425111), 207609411);
            case 337445660:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
            case 433296712:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425066), 433296712);
            case 846118613:
                return IsFinalized();
            case 946633004:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425076), 946633004);
            case 988288823:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425143), 988288823);
            case 1126467494:
                return Name;
            case 1239624509:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422384), 1239624509);
            case 1277544538:
                return ColumnInfo;
            case 1356342372:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425051), 1356342372);
            case 1540199681:
                return MaxScore;
            case 1615703417:
                return IsFinal;
            case 1651740638:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425125), 1651740638);
            case 1717616342:
                return Level;
            case 1773422704:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579425088), 1773422704);
            case 1776602250:
                return Children;
            case 1978760336:
                return IsHidden;
            case 2048378069:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579422376), 2048378069);
            case 2088424637:
                return IsEnabled;
            default:
                return base.GetFlags(name, memberId, flagA, flagB, flagC);
        }
    }

    /// <summary>
    /// Only MaxScore and Level are served as numbers here; Level is widened to double.
    /// </summary>
    public override double GetNumberWithFlags(string name, int memberId, bool flagA, bool flagB)
    {
        switch (memberId)
        {
            case 1540199681:
                return MaxScore;
            case 1717616342:
                return Level;
            default:
                return base.GetNumberWithFlags(name, memberId, flagA, flagB);
        }
    }

    /// <summary>
    /// Runs a method by id, converting arguments through StringOps. The setter methods return null,
    /// and arguments must hold as many entries as the method reads, either one or two.
    /// </summary>
    public override object Invoke(string name, int memberId, object[] arguments)
    {
        switch (memberId)
        {
            case 207609411:
                return IsEmptyTree();
            case 337445660:
                return Describe();
            case 433296712:
                SetName(StringOps.ToText(arguments[0]));
                return null;
            case 946633004:
                return IsFinalized();
            case 988288823:
                return GetMaxScore();
            case 1239624509:
                SetScale(StringOps.ToInt32(arguments[0]), (double)StringOps.ToNumber(arguments[1]));
                return null;
            case 1356342372:
                return GetState();
            case 1651740638:
                SetWidth(StringOps.ToInt32(arguments[0]));
                return null;
            case 1773422704:
                return HasSameGeometry((LayoutNode13)arguments[0]);
            case 2048378069:
                return GetLastChild();
            default:
                return base.Invoke(name, memberId, arguments);
        }
    }

    /// <summary>
    /// Adds ten member names before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> memberNames)
    {
        memberNames.Add(StringDecoder2.GetString(1579425236));
        memberNames.Add(StringDecoder2.GetString(1579425279));
        memberNames.Add(StringDecoder2.GetString(1579425155));
        memberNames.Add(StringDecoder2.GetString(1579425196));
        memberNames.Add(StringDecoder2.GetString(1579425210));
        memberNames.Add(StringDecoder2.GetString(1579424861));
        memberNames.Add(StringDecoder2.GetString(1581200157));
        memberNames.Add(StringDecoder2.GetString(1580887757));
        memberNames.Add(StringDecoder2.GetString(1580887861));
        memberNames.Add(StringDecoder2.GetString(1579424878));
        base.SetHandler(memberNames);
    }
}
