/*
 * Gives a unique name to every object that was recorded more than once. AssignUniqueNames clears
 * the registry, lets NameAssignments collect its objects into it, and then names each object whose
 * flag is true. An object keeps its own name unless that name is empty or already taken; otherwise
 * it gets a random decimal number that no earlier object is using.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed partial class NameAssignments
{
	private sealed class UniqueNameAssigner : NameRegistry
	{
		public void AssignUniqueNames(NameAssignments assignments)
		{
			UsedNames.Clear();
			Objects.Clear();
			assignments.CollectObjects(this);
			ObjectName pdfName;
			// Unseeded, so the replacement names differ from run to run.
			Random random = new Random();
			foreach (KeyValuePair<NamedObject, bool> item in Objects)
			{
				// Objects seen only once keep their flag false and are left unnamed.
				if (!item.Value)
				{
					continue;
				}
				// For example, if two repeated objects are both named A, the first one enumerated
				// keeps A and the second gets a random number string.
				if (item.Key.GetName().IsEmpty() || UsedNames.Contains(item.Key.GetName()))
				{
					do
					{
						pdfName = new ObjectName(random.Next().ToString(CultureInfo.InvariantCulture));
					}
					while (UsedNames.Contains(pdfName));
				}
				else
				{
					pdfName = item.Key.GetName();
				}
				UsedNames.Add(pdfName);
				item.Key.SetName(pdfName);
			}
		}

		/// <summary>
		/// Returns true on the second and every later sighting of an object.
		/// </summary>
		private bool TrackObject(NamedObject obj)
		{
			bool value;
			// The first sighting stores false; any later sighting sets the flag to true and
			// reports a repeat.
			if (Objects.TryGetValue(obj, out value))
			{
				if (!value)
				{
					Objects[obj] = true;
				}
				return true;
			}
			Objects.Add(obj, false);
			return false;
		}
	}
}
