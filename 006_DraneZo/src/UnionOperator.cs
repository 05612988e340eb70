/*
 * Parses a list-valued property that has three keywords registered in bcil. ComputeValue walks the
 * token chain and lets the base parser resolve each token. It returns either the afni keyword on
 * its own or a list of up to two distinct other keywords.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class UnionOperator : NamedValueParser
{
	#region Private static fields

	private static readonly Registry2<CssValue3> bcil;

	#endregion

	#region Constructors

	static UnionOperator()
	{
		bcil = new Registry2<CssValue3>();
		bcil.fauj(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.afni);
		bcil.fauj(StringDecoder2.GetString(1580412059), ValueCatalog.Palette.agbv);
		bcil.fauj(StringDecoder2.GetString(1580698838), ValueCatalog.Palette.agcb);
	}

	#endregion

	#region Public methods

	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580379443);
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.ValueList;
	}

	public override bool __n9d64a99af659c8417d6daca9()
	{
		return true;
	}

	public override CssValue3 GetInitialValue()
	{
		// The default is a two-item list of agbv followed by agcb.
		return new CssValueList(new CssValue3[] { ValueCatalog.Palette.agbv, ValueCatalog.Palette.agcb });
	}

	public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() => bcil;

	/// <summary>
	/// Walks tokens through Floor(), and any token whose GetInt16() is not 35 throws InvalidValue.
	/// afni must have no neighbour on either side and is returned bare. Other keywords go into the
	/// list, and a third token or a repeat of the previous one throws, so with two items any
	/// duplicate is rejected.
	/// </summary>
	public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
	{
		CssValueList list = new CssValueList();
		CssValue3 previous = null;
		int count = 0;
		while (measurement != null)
		{
			if (measurement.GetInt16() == 35)
			{
				CssValue3 item = base.ComputeValue(measurement, engine);
				if (item == ValueCatalog.Palette.afni)
				{
					if (measurement.Ceiling() != null || measurement.Floor() != null)
					{
						throw CharUtils.InvalidName(measurement.GetLabel()!);
					}
					return item;
				}
				else
				{
					if (previous == item)
					{
						throw CharUtils.InvalidName(measurement.GetLabel()!);
					}
					previous = item;
					if (++count > 2) throw CharUtils.InvalidName(measurement.GetLabel()!);
					list.AddItem(item);
				}
			}
			else
			{
				throw CharUtils.InvalidValue(measurement.GetInt16());
			}

			measurement = measurement.Floor();
		}

		return list;
	}

	#endregion
}
