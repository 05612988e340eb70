/*
 * Collects a doctype's name, public identifier and system identifier one character at a time into
 * pooled StringBuilders. The name builder is taken in the constructor. The two identifier builders
 * stay null until they are started or first appended to, so their getters return null to mean the
 * identifier is absent. IsReady clears everything and gives the identifier builders back to the
 * pool's bzjq() holder, while Dispose returns all three builders.
 */
using System.Text;

internal abstract partial class Node
{
	internal sealed class DoctypeNode : Node
	{
		private PoolSet pool;

		private StringBuilder name;

		private StringBuilder publicId;

		private StringBuilder systemId;

		public bool HasInternalSubset;

		public DoctypeNode(PoolSet pool)
			: base(HtmlTokenType.Doctype)
		{
			this.pool = pool;
			name = pool.bzjq().Value();
		}

		public string GetName()
		{
			return name.ToString();
		}

		public string GetPublicId()
		{
			if (publicId == null)
			{
				return null;
			}
			return publicId.ToString();
		}

		public string GetSystemId()
		{
			if (systemId == null)
			{
				return null;
			}
			return systemId.ToString();
		}

		public void AppendName(char character)
		{
			if (name == null)
			{
				name = pool.bzjq().Value();
			}
			name.Append(character);
		}

		public void AppendPublicId(char character)
		{
			if (publicId == null)
			{
				publicId = pool.bzjq().Value();
			}
			publicId.Append(character);
		}

		public void AppendSystemId(char character)
		{
			if (systemId == null)
			{
				systemId = pool.bzjq().Value();
			}
			systemId.Append(character);
		}

		/// <summary>
		/// Always takes a fresh builder, so a started but empty identifier reads as an empty string
		/// rather than null.
		/// </summary>
		public void StartPublicId()
		{
			publicId = pool.bzjq().Value();
		}

		public void StartSystemId()
		{
			systemId = pool.bzjq().Value();
		}

		protected override void Reset()
		{
			pool.bzjt().Value(this);
			name.Length = 0;
		}

		/// <summary>
		/// Makes the node reusable: the name builder is kept and emptied, while the identifier
		/// builders are returned to the pool and nulled.
		/// </summary>
		public override bool IsReady()
		{
			name.Length = 0;
			HasInternalSubset = false;
			if (publicId != null)
			{
				pool.bzjq().Value(publicId);
			}
			if (systemId != null)
			{
				pool.bzjq().Value(systemId);
			}
			publicId = null;
			systemId = null;
			return true;
		}

		protected override void ReleaseResources(bool disposing)
		{
			if (disposing)
			{
				pool.bzjq().Value(name);
				if (publicId != null)
				{
					pool.bzjq().Value(publicId);
				}
				if (systemId != null)
				{
					pool.bzjq().Value(systemId);
				}
				name = null;
				publicId = null;
				systemId = null;
				pool = null;
			}
			base.ReleaseResources(disposing);
		}
	}
}
