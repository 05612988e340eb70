/*
 * Checks that a walk from this object, filtered by ReferenceClassifier, ends at its first vqy.
 * IsValidChain returns false if any element follows a vqy, and true otherwise, including when the
 * walk yields nothing.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal abstract class ChainValidator : kzw
{
	public bool IsValidChain()
	{
		bool result = false;
		using (rjn rjn = eipb().cevw(this, new ReferenceClassifier(this)))
		{
			qdq val;
			while ((val = rjn.eosw()) != null)
			{
				if (result)
				{
					return false;
				}
				if (val is vqy)
				{
					result = true;
				}
			}
		}
		return true;
	}

	private sealed class ReferenceClassifier : ejq
	{
		private readonly qdq owner;

		public ReferenceClassifier(qdq owner)
		{
			this.owner = owner;
		}

		public override short Classify(qdq a)
		{
			if (a is ChainValidator && a == owner)
			{
				return 3;
			}
			// Order matters here: the checks that return 2 run before the type list, so a listed
			// type whose eiow() is cna still gets 2.
			if (a.eiow() is ChainValidator && a.eiow() != owner)
			{
				return 2;
			}
			if (a.eiow() is cna)
			{
				return 2;
			}
			if (a is vqy && a.eiow() is wxr && a.eiow().eiox() == a)
			{
				return 2;
			}
			if (a is cna || a is wxr || a is isc || a is yit || a is ata || a is eab || a is qqh || a is vqy || a is ChainValidator)
			{
				return 1;
			}
			return 2;
		}
	}
}
