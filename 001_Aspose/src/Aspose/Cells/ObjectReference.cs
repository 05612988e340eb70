/*
 * Immutable reference that holds either a direct target object or an index with an indirect flag.
 * The index constructor leaves the target null, and the target constructor sets the index to -1
 * and the flag to false.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class ObjectReference
	{
		protected readonly PrimeGroupParameters2 Target;

		protected readonly int Index;

		protected readonly bool Indirect;

		public ObjectReference(PrimeGroupParameters2 target)
		{
			Target = target;
			Index = -1;
			Indirect = false;
		}

		public ObjectReference(int index, bool indirect)
		{
			Target = null;
			Index = index;
			Indirect = indirect;
		}

		public PrimeGroupParameters2 GetTarget()
		{
			return Target;
		}

		public int GetIndex()
		{
			return Index;
		}

		public bool GetIndirect()
		{
			return Indirect;
		}
	}
}
