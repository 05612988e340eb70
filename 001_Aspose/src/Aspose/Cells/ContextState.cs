/*
 * Holds a kind, a flag, and a prefix and suffix whose joined text is cached on first read.
 */
namespace Aspose.Cells
{
	internal sealed class ContextState:ContextBase
	{
		private NodeKind2 kind;
		private string prefix;
		private string suffix;
		private string combined;
		private bool flag;
		
		public ContextState()
		{
			this.kind=default(NodeKind2);
		}

		public void Reset()
		{
			this.prefix = null;
			this.suffix = null;
			// Reset also clears base.bgqi but leaves the kind as it is.
			base.bgqi = null;
			this.combined = null;
			this.flag = false;
		}

		public string GetCombined()
		{
			// The joined text is computed once and cached. Later SetPrefix or SetSuffix calls do
			// not clear it; only Reset or SetCombined replace it. A prefix of "a" and a suffix of
			// "b" give "a\nb", and if one of them is null the other is used alone.
			if (this.combined == null)
			{
				if (this.prefix == null)
				{
					this.combined = this.suffix;
				}
				else
				{
					if (this.suffix == null)
					{
						this.combined = this.prefix;
					}
					else
					{
                        this.combined = this.prefix + "\n" + this.suffix;
					}
				}
			}
			return this.combined;
		}
		
		public void SetCombined(string argument0)
		{
			this.combined=argument0;
		}

		public NodeKind2 GetKind()
		{
			return this.kind;
		}

		public void SetKind(NodeKind2 argument0)
		{
			this.kind=argument0;
		}

		public string GetPrefix()
		{
			return this.prefix;
		}

		public void SetPrefix(string argument0)
		{
			this.prefix=argument0;
		}

		public string GetSuffix()
		{
			return this.suffix;
		}

		public void SetSuffix(string argument0)
		{
			this.suffix=argument0;
		}

		public bool GetFlag()
		{
			return this.flag;
		}

		public void SetFlag(bool argument0)
		{
			this.flag=argument0;
		}
	}
}
