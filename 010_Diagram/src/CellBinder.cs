/*
 * Loads a NamedItemContainer from the source reader: OnProcess sets the container's name from a
 * "visSelected" value, and OnEnd then walks the child tokens, sending "Color" to an integer read
 * and sending "ColorTrans" and "ThColorTrans" to NodeAttributesReader runs over the primary and
 * secondary item lists.
 */
using Aspose.Diagram;

	/// <summary>
	/// Loads the values of a named item container and its sections
	/// </summary>
	internal sealed class CellBinder : ProcessorBase
	{
		private NamedItemContainer container;
		public CellBinder(NamedItemContainer e, DisposableBase f) : base(e.GetRoot(), f)
        {
			this.container = e;
		}

        protected override void OnProcess()
        {
            this.container.SetName(this.GetSource().dsr("visSelected", this.container.GetName()));
        }

        protected override void OnEnd()
        {
            TokenReader e = new TokenReader();
            e.ooh(string.Empty);
            // The loop runs while dsr reports another token under the owner's wom() scope; any
            // token other than the three names below matches no branch and changes nothing.
            while (this.source.dsr(e, this.GetOwner().wom()))
            {
                if (e.ooh() == "Color")
                {
                    ReadIntValue();
                }
                else if (e.ooh() == "ColorTrans")
                {
                    ReadFirstSection();
                }
                else if (e.ooh() == "ThColorTrans")
                {
                    ReadSecondSection();
                }
            }
        }
		protected void RegisterChildren()
        {
            GetOptions().Register("Color", new MethodInvoker[] { new MethodInvoker(this, "loadColor()") });
            GetOptions().Register("ColorTrans", new MethodInvoker[] { new MethodInvoker(this, "loadColorTrans()") });
            GetOptions().Register("ThColorTrans", new MethodInvoker[] { new MethodInvoker(this, "loadThColorTrans()") });
		}

		public void ReadIntValue()
        {
			// int.MinValue goes in as the second argument, the same call shape XFormPropertyMap
			// uses when it reads ResizeMode.
			container.SetIndex(GetSource().dsr("Color", int.MinValue));
		}
		public void ReadFirstSection()
		{
            new NodeAttributesReader(container.GetPrimaryItems(), GetSource()).Run();
		}
		public void ReadSecondSection()
		{
            new NodeAttributesReader(container.GetSecondaryItems(), GetSource()).Run();
		}
	}
