/*
 * Builds the group binding for a script global. Each item becomes a result object keyed by name,
 * and one GroupBinding collects those results and is then published on this binder. GroupBinding
 * resolves names by index through the handler set up here, falling back to base lookup otherwise.
 * ConvertObject wraps values with the same autoclose setup.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ContractBinder : pmv, IObjectConverter, IErrorCollector
{
	internal sealed partial class GroupBinding : IBase, IMetadataSource
	{
		private ira handler;

		private dyd result;

		private Func<object, IEnumerable<string>> keySelector;

		public ira GetHandler()
		{
			return handler;
		}

		public void SetHandler(ira value)
		{
			handler = value;
		}

		public dyd __n6ca90c570923abbf2637ed17()
		{
			return result;
		}

		public void SetResult(dyd value)
		{
			result = value;
		}

		public Func<object, IEnumerable<string>> __nbc3d2dee8613fced141b105c()
		{
			return keySelector;
		}

		public void SetKeySelector(Func<object, IEnumerable<string>> value)
		{
			keySelector = value;
		}

		/// <summary>
		/// Errors that pass the kvf.cxsi check go straight to base resolution. All others are
		/// resolved through their string form.
		/// </summary>
		public override dyd Resolve(ValidationError error)
		{
			if (kvf.cxsi(nwo.dryw(error)))
			{
				return base.Resolve(error);
			}
			string text = error.ToString();
			return Resolve(text);
		}

		private dyd Resolve(string text)
		{
			// Index lookup is used only when a handler was set in BuildGroups (case 2) and oy.afvb
			// yields an index. The uint is cast to int before it is handed to cnod.
			if (GetHandler() != null && oy.afvb((ValidationError)text, out uint index))
			{
				return GetHandler().cnod((int)index);
			}
			return base.Resolve((ValidationError)text);
		}
	}

	private dyd defaultResult;

	private readonly ScriptGlobal scriptGlobal;

	public ContractBinder(ScriptGlobal scriptGlobal, Context exporter)
		: base(exporter, exporter.ejsf(), new aatb(scriptGlobal.__n4464d0615a498f5e9d1c7cea()))
	{
		this.scriptGlobal = scriptGlobal;
	}

	public void BuildGroups()
	{
		// Both this binder and the group binding are set up with autoclose before anything is
		// registered.
		__nd786a5b852e3dc62947d20b4(autoclose: true);
		GroupBinding binding = new GroupBinding(cbaz());
		binding.__nd786a5b852e3dc62947d20b4(autoclose: true);
		// The first source is used when bamd() is null or its flags lack bit 8. Otherwise the
		// source is looked up by bamd()'s name.
		binding.cbbb((scriptGlobal.bamd() == null || (scriptGlobal.bamd().bamf() & 8) != 8) ? ((pmv)cbaz().ejsf().efwt().fwpo().auof()) : ((pmv)cbaz().ejsf().efwv().bpoy((ValidationError)scriptGlobal.bamd().__n4464d0615a498f5e9d1c7cea())));
		Dictionary<string, IFontSource> dictionary = new Dictionary<string, IFontSource>();
		foreach (ctf item in scriptGlobal.bamh())
		{
			string text = item.__n4464d0615a498f5e9d1c7cea();
			// Only the first item with a given name creates a result. Later items with that name
			// are only appended to that result's list.
			if (!dictionary.ContainsKey(text))
			{
				dyd result = null;
				switch (item.dnfg())
				{
				case (vhe)4:
					result = new fmk(cbaz(), scriptGlobal, item, (byte)1);
					// If several items fall into case 4, the last one processed becomes
					// defaultResult.
					defaultResult = result;
					break;
				case (vhe)3:
					result = new cek(cbaz(), scriptGlobal, (qly)item);
					// This result is registered under a prefixed name, unlike the other cases,
					// which use the bare item name.
					binding.cbbx((ValidationError)(StringTable.amnu(-293251863) + item.__n4464d0615a498f5e9d1c7cea()), result);
					break;
				case (vhe)1:
				{
					pf field = (pf)item;
					// The value is boxed as int when bit 0x10 is set in the field's flags, and
					// passed unchanged otherwise.
					result = new fmk(ValidationError.bpov(cbaz(), ((field.axzh().bamf() & 0x10) == 16) ? ((object)(int)field.afyh()) : field.afyh()));
					binding.cbbx((ValidationError)item.__n4464d0615a498f5e9d1c7cea(), result);
					break;
				}
				case (vhe)0:
				{
					jhg keyed = (jhg)item;
					result = new fmk(cbaz(), scriptGlobal, item, (byte)2);
					binding.cbbx((ValidationError)item.__n4464d0615a498f5e9d1c7cea(), result);
					// The last keyed item that passes cqwn() sets the binding's result and key
					// selector.
					if (keyed.cqwn())
					{
						binding.SetResult(result);
						binding.SetKeySelector(keyed.cqwp());
					}
					break;
				}
				case (vhe)2:
				{
					jyj indexed = (jyj)item;
					if (indexed.ctiy() == null)
					{
						result = new cek(cbaz(), scriptGlobal, indexed);
					}
					else
					{
						// Items with a non-null ctiy() get an fmk and an ira handler. That handler
						// is what GroupBinding.Resolve(string) uses for index lookups.
						result = new fmk(cbaz(), scriptGlobal, indexed, (byte)48);
						binding.SetHandler(new ira((fmk)result, cbaz(), indexed));
					}
					binding.cbbx((ValidationError)item.__n4464d0615a498f5e9d1c7cea(), result);
					break;
				}
				case (vhe)5:
					result = new fmk(cbaz(), scriptGlobal, item, (byte)1);
					chy registration = new chy(scriptGlobal, result, cbaz());
					// Case 5 is registered with efwv() directly and then activated by auwx(); it
					// is never added to the group binding.
					cbaz().ejsf().efwv().cbcs((ValidationError)item.__n4464d0615a498f5e9d1c7cea(), registration, true, false, true);
					registration.auwx();
					break;
				}
				dictionary.Add(text, (IFontSource)result);
			}
			dictionary[text].__nc772644ef11f72adbbee6f03().Add(item);
		}
		// The binding is attached only after the loop, once every item has been registered.
		cbbb(binding);
		__n73c331047e91b596c609e1d3((ValidationError)StringTable.amnu(-293475827), new dyd((ValidationError)binding, (eul)1));
	}

	public override ValidationError __nfa4abdd1c2c5c1723a489d61(ValidationError error, ValidationError[] errors)
	{
		// The error argument is ignored; only errors and the efwv() collector reach Collect.
		return Collect(errors, (ValidationError)cbaz().ejsf().efwv());
	}

	public IBase ConvertObject(object value)
	{
		lnw converted = new lnw(cbaz(), value);
		converted.cbbb(cbba());
		converted.__nd786a5b852e3dc62947d20b4(autoclose: true);
		return converted;
	}
}
