/*
 * Reads named members off arbitrary objects by following a path of name segments.
 * CollectPathValues walks the segments from a start index and passes each level's results to
 * AppendPathValues. AppendPathValues flattens collections and resolves each item through
 * ResolveMemberValue, which tries a custom type descriptor, then a string-keyed dictionary, then
 * reflection. ResolvePathChain follows a path on a single object without flattening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

internal sealed class ArrayAccessor
{
	/// <summary>
	/// Example: path {"Orders","Total"} from index 0, on an object whose Orders property holds a
	/// list of two items, gives a list of the two Total values, because the list is flattened at
	/// the second step.
	/// </summary>
	internal static ArrayList CollectPathValues(string[] A_0, int A_1, object A_2)
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(A_2);
		for (int i = A_1; i < A_0.Length; i++)
		{
			ArrayList arrayList2 = new ArrayList();
			IEnumerator enumerator = arrayList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					object a_ = enumerator.Current;
					AppendPathValues(A_0[i], a_, arrayList2);
				}
			}
			finally
			{
				if (enumerator is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			// Each level's results replace the working list, so null or unresolved values are
			// carried into later steps.
			arrayList = arrayList2;
		}
		return arrayList;
	}

	internal static void AppendPathValues(string A_0, object A_1, ArrayList A_2)
	{
		// Null is kept as a placeholder so it is not lost from the results, and it keeps
		// ResolveMemberValue from calling GetType on null.
		if (A_1 == null)
		{
			A_2.Add(A_1);
			return;
		}
		// This is checked before ICollection, so an object with its own descriptor is resolved as
		// one value even if it is also a collection.
		if (A_1 is ICustomTypeDescriptor)
		{
			A_2.Add(ResolveMemberValue(A_0, A_1));
			return;
		}
		// Elements are expanded recursively, so nested collections are flattened and each element
		// is resolved on its own.
		if (A_1 is ICollection)
		{
			IEnumerator enumerator = ((ICollection)A_1).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					object a_ = enumerator.Current;
					AppendPathValues(A_0, a_, A_2);
				}
				return;
			}
			finally
			{
				if (enumerator is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
		}
		A_2.Add(ResolveMemberValue(A_0, A_1));
	}

	/// <summary>
	/// If no member matches in the descriptor or reflection branches, the input object itself is
	/// returned; a missing dictionary key gives null instead.
	/// </summary>
	internal static object ResolveMemberValue(string A_0, object A_1)
	{
		if (A_1 is ICustomTypeDescriptor)
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(A_1);
			if (properties != null)
			{
				PropertyDescriptor propertyDescriptor = properties[A_0];
				if (propertyDescriptor != null)
				{
					A_1 = propertyDescriptor.GetValue(A_1);
				}
			}
		}
		else if (A_1 is IDictionary<string, object>)
		{
			IDictionary<string, object> dictionary = (IDictionary<string, object>)A_1;
			if (dictionary.ContainsKey(A_0))
			{
				A_1 = dictionary[A_0];
			}
			else
			{
				A_1 = null;
			}
		}
		else
		{
			Type type = A_1.GetType();
			PropertyInfo property = type.GetProperty(A_0);
			if (property != null)
			{
				A_1 = property.GetValue(A_1, null);
			}
			else
			{
				// Used when the exact name lookup fails: the first public property whose name
				// StringHelper.bfha pairs with the segment is read.
				PropertyInfo[] properties2 = type.GetProperties();
				foreach (PropertyInfo propertyInfo in properties2)
				{
					if (StringHelper.bfha(propertyInfo.Name, A_0))
					{
						A_1 = propertyInfo.GetValue(A_1, null);
						break;
					}
				}
			}
		}
		return A_1;
	}

	/// <summary>
	/// The branch is chosen once, from the root. If the root has a custom descriptor, every later
	/// step also goes through TypeDescriptor. A missing segment leaves the value as it is, so
	/// {"A","X","B"} with no X reads B from A's value.
	/// </summary>
	internal static object ResolvePathChain(string[] A_0, object A_1)
	{
		if (A_1 is ICustomTypeDescriptor)
		{
			for (int i = 0; i < A_0.Length; i++)
			{
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(A_1);
				if (properties != null)
				{
					PropertyDescriptor propertyDescriptor = properties[A_0[i]];
					if (propertyDescriptor != null)
					{
						A_1 = propertyDescriptor.GetValue(A_1);
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < A_0.Length; j++)
			{
				PropertyInfo property = A_1.GetType().GetProperty(A_0[j]);
				if (property != null)
				{
					A_1 = property.GetValue(A_1, null);
				}
			}
		}
		return A_1;
	}
}
