/*
 * Holds an enabled flag and a list of names and exposes them through a dynamic member protocol
 * keyed by integer ids. SetValue and GetFlags write and read the two fields by id. One id yields a
 * method binding, and Invoke answers that id with GetItemsText. SetHandler adds three member names
 * before calling the base.
 */
using System.Text;

	  internal sealed class NameListField : DynamicMemberBase
{
	  public bool IsEnabled;

	  public DynamicArray<string> Items;


	  public NameListField(OptionalValue<bool> enabled, DynamicArray<string> items)
	  {
		  InitializeFields(this, enabled, items);
	  }

	 protected static void InitializeFields(NameListField field, OptionalValue<bool> enabled, DynamicArray<string> items)
	 {
					 // A missing optional value counts as false, and a null list is replaced by an
					 // empty one, so Items is not null right after construction.
					 bool isEnabled = enabled.HasValue && enabled.Value;

					 field.IsEnabled = isEnabled;

							DynamicArray<string> list = items == null ? new DynamicArray<string>(new string[0]) : items;

							field.Items = list;
	 }

	  public string GetItemsText()
	  {
					// A decoded suffix is appended to each item before it goes through
					// TextEscaper.DescribeValue. An empty list gives an empty string.
					StringBuilder text = new StringBuilder();
		  int index = 0;
		  DynamicArray<string> list = Items;
		  while (index < list.Count)
		  {
			  string item = list[index];
			  index++;
			  text.Append(TextEscaper.DescribeValue(StringOps.Concat(item, StringDecoder2.GetString(1580694430))));
		  }
			return text.ToString();
	  }

	  public override object SetValue(string name, int id, object value, bool option)
	  {
		  switch (id)
		  {
		  case 448322578:
			  // The cast requires value to implement IDynamicObject; any other type throws
			  // InvalidCastException.
			  Items = (DynamicArray<string>)DynamicArray<object>.ResolveObject<string>((IDynamicObject)value);
			  return value;
		  case 1549376330:
			  IsEnabled = StringOps.ToBoolean(value);
			  return value;
		  }
		  return base.SetValue(name, id, value, option);
	  }

	  public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
	  {
		  switch (id)
		  {
		  case 448322578:
			  return Items;
		  case 1549376330:
			  return IsEnabled;
		  case 123693179:
			  return new TargetMethodBinding(this, StringDecoder2.GetString(1579419845), 123693179);
		  case 292151346:
			  return GetItemsText();
		  }
		  return base.GetFlags(name, id, option1, option2, option3);
	  }

	  public override object Invoke(string name, int id, object[] arguments)
	  {
		  switch (id)
		  {
		  case 123693179:
			  return GetItemsText();
		  }
		  return base.Invoke(name, id, arguments);
	  }

	  public override void SetHandler(DynamicArray<string> names)
	  {

		  names.Add(StringDecoder2.GetString(1579419856));
		  names.Add(StringDecoder2.GetString(1579419875));
		  names.Add(StringDecoder2.GetString(1579419890));
		  base.SetHandler(names);
	  }

}
