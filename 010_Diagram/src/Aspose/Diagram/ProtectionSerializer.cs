/*
 * Extends the base protection mapper with three more lock flags. AddLockRuleEntries pairs each
 * flag's element key with a MethodInvoker on this object for reading. The three reading methods
 * load each flag through LoadBoolValue. WriteLocks writes the flags inside an extra element,
 * saving each one with WriteMode.Always.
 */
namespace Aspose.Diagram
{
	internal sealed class ProtectionSerializer : ProtectionMapperXML
	{
		private Protection protection;

		public ProtectionSerializer(Protection protection, DisposableBase2 owner) : base(protection, owner)
		{
			this.protection = protection;
		}

		protected override void AddLockRuleEntries()
		{
			// The base entries are registered first, then these three are added.
			base.AddLockRuleEntries();

			this.GetProperties().Register(StringTable.GetString2(-231440555), new MethodInvoker[] {new MethodInvoker(this, StringTable.GetString2(-231397344))});
			this.GetProperties().Register(StringTable.GetString2(-231440577), new MethodInvoker[] {new MethodInvoker(this, StringTable.GetString2(-231397370))});
			this.GetProperties().Register(StringTable.GetString2(-231440635), new MethodInvoker[] {new MethodInvoker(this, StringTable.GetString2(-231397144))});
		}

		public override void Initialize()
		{
			base.Initialize();
		}

		public override void WriteLocks()
		{
			// A skipped context writes nothing, not even the base locks.
			if (!this.GetContext().IsSkipped())
			{
				base.WriteLocks();

				// The extra element appears only if at least one of the three flags is not
				// default. When it does, all three are written, defaults included, because of
				// WriteMode.Always.
				if (!this.protection.LockFromGroupFormat.IsDefault ||
					!this.protection.LockThemeColors.IsDefault ||
					!this.protection.LockThemeEffects.IsDefault)
				{
					// The element name comes from the context, not from a fixed key.
					this.GetList().WriteStartElement(this.GetContext().GetElementName(), WriteMode.Always);
					WriteLockFromGroupFormat(StringTable.GetString2(-231440555));
					WriteLockThemeColors(StringTable.GetString2(-231440577));
					WriteLockThemeEffects(StringTable.GetString2(-231440635));
					this.GetList().WriteEndElement();
				}
			}
		}

		public void LockFromGroupFormat()
		{
			LoadBoolValue(this.protection.LockFromGroupFormat);
		}

		public void LockThemeColors()
		{
			LoadBoolValue(this.protection.LockThemeColors);
		}

		public void LockThemeEffects()
		{
			LoadBoolValue(this.protection.LockThemeEffects);
		}

		public void WriteLockFromGroupFormat(string elementName)
		{
			SaveBoolValue(elementName, this.protection.LockFromGroupFormat, WriteMode.Always);
		}

		public void WriteLockThemeColors(string elementName)
		{
			SaveBoolValue(elementName, this.protection.LockThemeColors, WriteMode.Always);
		}

		public void WriteLockThemeEffects(string elementName)
		{
			SaveBoolValue(elementName, this.protection.LockThemeEffects, WriteMode.Always);
		}
	}
}
