/*
 * Immutable holder of an enabled flag and two BitSegment values, read through getter methods.
 */
using System;
namespace GalnoRas.Metadata.Internal
{
	internal sealed class DualSourceConfig
	{
		private readonly bool isEnabled;

		private readonly BitSegment first;

		private readonly BitSegment second;

		public DualSourceConfig(bool enabled, BitSegment vertices, BitSegment directions)
		{
			// Both segments are required; a null one throws ArgumentNullException naming the
			// constructor parameter, vertices or directions, that was null.
			if (vertices == null)
			{
				throw new ArgumentNullException("vertices");
			}
			if (directions == null)
			{
				throw new ArgumentNullException("directions");
			}
			// The fields are readonly, so these values stay fixed for the object's lifetime.
			isEnabled = enabled;
			first = vertices;
			second = directions;
		}

		public bool IsEnabled()
		{
			return isEnabled;
		}

		public BitSegment First()
		{
			return first;
		}

		public BitSegment Second()
		{
			return second;
		}
	}
}
