/*
 * Describes a resolver keyed "SpecificFakeOperation" that depends on the keys "S*", "Do" and "gs".
 * It maps each of those keys to the single measurement it is given.
 */
using System.Collections.Generic;
using DraneZo.Implicit;
using DraneZo.Text;
using DraneZo.Vector;

namespace DraneZo.Implicit
{
	internal sealed class FormatDescriptor2 : DependencyResolver
	{
		[System.Runtime.CompilerServices.SpecialName]
		public override string GetKeyName()
		{
			return "SpecificFakeOperation";
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override ValueKind2 GetValueType()
		{
			return ValueKind2.f;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override bool __n9d64a99af659c8417d6daca9()
		{
			return true;
		}

		public override List<string> GetDependencyKeys()
		{
			return new List<string> { "S*", "Do", "gs" };
		}

		protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine resourses, IMeasurement measurement)
		{
			// All three keys share one list instance, so adding to it through one key changes what
			// the other two see.
			List<IMeasurement> list = new List<IMeasurement>();
			list.Add(measurement);
			Dictionary<string, IList<IMeasurement>> resultDictionary = new Dictionary<string, IList<IMeasurement>>();
			resultDictionary.Add("S*", list);
			resultDictionary.Add("Do", list);
			resultDictionary.Add("gs", list);
			return resultDictionary;
		}
	}
}
