/*
 * Binds host type sre through AccessorBase and registers four method names. InvokeMember
 * implements eight names as four read and write pairs over the sre object. Reads wrap their result
 * with dkpt, dkpv or dkpp; writes update the sre and then still pass the call on to
 * base.InvokeMember. A null or unmatched name throws ProxyException.
 */
using System;
using System.Globalization;

internal sealed partial class StringBinding : AccessorBase
{
	static StringBinding()
	{
		stringType = typeof(sre);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(620724619), BindingKind.Method);
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
		fplc(StringTable.foup(619642690), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return stringType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}

	protected override Attribute InvokeMember(string name, Attribute target, Attribute[] array)
	{
		sre item = (sre)target.__ncbeaa896b9e9f4f17c068c5e();
		if (name != null)
		{
			// Switching on length and then on first letter narrows each name to one candidate
			// comparison. Each table name must therefore have the length and first letter of its
			// case, or it can never match.
			switch (name.Length)
			{
			case 13:
				switch (name[0])
				{
				case 'g':
					if (name == StringTable.foup(620724635))
					{
						if (item.erqd().HasValue)
						{
							return dkpv(item.erqd().Value);
						}
						return dkpp();
					}
					break;
				case 's':
					if (name == StringTable.foup(620724591))
					{
						// This write and the one for 619063192 both store through erqe; this one
						// casts the first argument's numeric value to int.
						item.erqe((int)array[0].__n41ba9661059cc446b50b1bc8());
						return base.InvokeMember(name, target, array);
					}
					break;
				}
				break;
			case 7:
				switch (name[0])
				{
				case 'g':
					if (name == StringTable.foup(620724595))
					{
						return dkpt(item.erqf());
					}
					break;
				case 's':
					if (name == StringTable.foup(620724545))
					{
						item.erqg(array[0].ToString());
						return base.InvokeMember(name, target, array);
					}
					break;
				}
				break;
			case 11:
				switch (name[0])
				{
				case 'g':
					if (name == StringTable.foup(620724575))
					{
						return dkpt(item.erqh());
					}
					break;
				case 's':
					if (name == StringTable.foup(620724513))
					{
						item.erqi(array[0].ToString());
						return base.InvokeMember(name, target, array);
					}
					break;
				}
				break;
			case 9:
				switch (name[0])
				{
				case 'g':
					if (name == StringTable.foup(619063176))
					{
						if (item.erqd().HasValue)
						{
							int value = item.erqd().Value;
							// Reads the same value as the 620724635 name, but returns it as
							// invariant-culture text.
							return dkpt(value.ToString(CultureInfo.InvariantCulture));
						}
						return dkpp();
					}
					break;
				case 's':
					if (name == StringTable.foup(619063192))
					{
						// The text is parsed with NumberStyles.Any under the invariant culture, so
						// "1,234" gives 1234 and "(5)" gives -5. Text that does not parse makes
						// int.Parse throw.
						item.erqe(int.Parse(array[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture));
						return base.InvokeMember(name, target, array);
					}
					break;
				}
				break;
			}
		}
		throw new ProxyException(StringTable.foup(620724531));
	}
}
