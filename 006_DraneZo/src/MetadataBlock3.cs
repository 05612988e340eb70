/// <summary>
/// Holds a list of points and a color-match option for a dynamic member system. Property ids map
/// onto fields for reads and writes, and one method id maps onto BuildSummary. BuildSummary
/// assembles a string from a prefix, the option's name, one segment per point with its formatted X
/// and Y, and a closing piece. Each point must be a CoordinatePair, or the cast throws
/// InvalidCastException.
/// </summary>
internal sealed class MetadataBlock3 : DynamicMemberBase
{

public DynamicArray<object> Points;

public ColorMatchOption Option;

public MetadataBlock3()
{
InitializeFields(this);
} // MetadataBlock3

protected static void InitializeFields(MetadataBlock3 obj)
{
obj.Points = new DynamicArray<object>();
obj.Option = new ColorMatchOption(StringDecoder2.GetString(1579423394), default(OptionalValue<int>));
} // InitializeFields

public string BuildSummary()
{
string result = StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579424628), Option.GetName()), StringDecoder2.GetString(1580689435));

DynamicArray<object> points = Points;
for (int i = 0; i < points.Count; i++)
{
CoordinatePair options = (CoordinatePair)points[i];
result = StringOps.ahhf(result, StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579424534), TextUtilities.DoubleToText(options.X)), StringDecoder2.GetString(1579422070)), TextUtilities.DoubleToText(options.Y)), StringDecoder2.GetString(1579421962)));
}

result = StringOps.ahhf(result, StringDecoder2.GetString(1579424575));
return result;
} // BuildSummary

public override object __nded4f19be9a3bc56d01cb514(string propertyName, int propertyId, object value, bool forSave)
{
switch (propertyId)
{

case 734168643:
// The incoming value is resolved into a typed array instead of being stored as given.
Points = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
break;

case 858412207:
Option = (ColorMatchOption)value;
break;

default:
return base.__nded4f19be9a3bc56d01cb514(propertyName, propertyId, value, forSave);
} // switch propertyId

// Returns the assigned value for handled ids. Other ids are passed to the base class.
return value;
} // __nded4f19be9a3bc56d01cb514

public override object GetFlags(string propertyName, int propertyId, bool useDefaultValue, bool testOnly, bool testNull)
{
if (propertyId == 337445660)
{
// Reading this id returns a binding to the summary method instead of a value. Invoke then runs
// that method for the same id.
return new TargetMethodBinding(this, StringDecoder2.GetString(1579422093), 337445660);
} // if

if (propertyId == 734168643)
{
return Points;
} // if

if (propertyId == 858412207)
{
return Option;
} // if

return base.GetFlags(propertyName, propertyId, useDefaultValue, testOnly, testNull);
} // GetFlags

public override object Invoke(string methodName, int methodId, object[] args)
{
if (methodId == 337445660)
{
return BuildSummary();
} // if

return base.Invoke(methodName, methodId, args);
} // Invoke

public override void SetHandler(DynamicArray<string> propertyNames)
{
// Two names are added before the base class appends its own.
propertyNames.Add(StringDecoder2.GetString(1580887751));
propertyNames.Add(StringDecoder2.GetString(1581227092));
base.SetHandler(propertyNames);
} // SetHandler
} // MetadataBlock3
