/*
 * Fluent extension methods on ConfigBuilder: each stores its argument in the builder or in an
 * object reached through it (aihv, aiht, aihr, aiip or aihz) and returns the same builder, so
 * calls chain. Lookups, types, rules and page callbacks are added to lists, so repeated calls add
 * to them instead of replacing them.
 */
using System;

internal static class BuilderExtensions
{
	public static ConfigBuilder SetFlag(this ConfigBuilder A_0, bool A_1)
	{
		A_0.aiic(A_1);
		return A_0;
	}

	public static ConfigBuilder SetStyle(this ConfigBuilder A_0, Format A_1)
	{
		A_0.aihv().aily(A_1);
		return A_0;
	}

	public static ConfigBuilder SetVisibility(this ConfigBuilder A_0, bool A_1)
	{
		A_0.aihv().ailw(A_1);
		return A_0;
	}

	public static ConfigBuilder SetAlignment(this ConfigBuilder A_0, Alignment A_1)
	{
		A_0.aihv().aima(A_1);
		return A_0;
	}

	public static ConfigBuilder AddLookup<T>(this ConfigBuilder A_0) where T : IObjectLookup, new()
	{
		// Creates a new T through its parameterless constructor on every call, then passes it to
		// the instance overload.
		return AddLookup(A_0, Activator.CreateInstance<T>());
	}

	public static ConfigBuilder AddLookup(this ConfigBuilder A_0, IObjectLookup A_1)
	{
		A_0.aiht().aika().Add(A_1);
		return A_0;
	}

	public static ConfigBuilder SetWidth(this ConfigBuilder A_0, int A_1)
	{
		A_0.aihr().ailf(A_1);
		return A_0;
	}

	public static ConfigBuilder SetCulture(this ConfigBuilder A_0, System.Globalization.CultureInfo A_1)
	{
		A_0.aiie(A_1);
		return A_0;
	}

	public static ConfigBuilder SetTimeZone(this ConfigBuilder A_0, TimeZoneInfo A_1)
	{
		A_0.aiii(A_1);
		return A_0;
	}

	public static ConfigBuilder SetInverted(this ConfigBuilder A_0, bool A_1)
	{
		// Stores the negation, so SetInverted(true) passes false to aiio.
		A_0.aiio(!A_1);
		return A_0;
	}

	public static ConfigBuilder AddTypes(this ConfigBuilder A_0, Type[] A_1)
	{
		A_0.aiht().aijy().AddRange(A_1);
		return A_0;
	}

	public static ConfigBuilder AddMapping(this ConfigBuilder A_0, Func<Page3, IFormatConverter> A_1)
	{
		// The converter factory is not called here; it runs each time the stored delegate is
		// invoked with a Page3, and its result goes to page.dkks. It shares the aihp list with
		// AddCallback, so both keep their relative call order.
		A_0.aihp().Add(delegate(Page3 page)
		{
			page.dkks(A_1(page));
		});
		return A_0;
	}

	public static ConfigBuilder AddListener(this ConfigBuilder A_0, ConfigBuilder.Listener A_1)
	{
		A_0.aiht().aikf(A_1);
		return A_0;
	}

	public static ConfigBuilder SetAutoFlush(this ConfigBuilder A_0, bool A_1)
	{
		A_0.aiht().aijv(A_1);
		return A_0;
	}

	public static ConfigBuilder SetReadOnly(this ConfigBuilder A_0, bool A_1)
	{
		A_0.aiht().aijx(A_1);
		return A_0;
	}

	public static ConfigBuilder SetErrorHandler(this ConfigBuilder A_0)
	{
		// Installs a handler that returns true for every exception.
		return A_0.SetErrorHandler((Exception e) => true);
	}

	public static ConfigBuilder SetErrorHandler(this ConfigBuilder A_0, ConfigBuilder.ErrorHandler A_1)
	{
		A_0.aiht().aikh(A_1);
		return A_0;
	}

	public static ConfigBuilder AddRule(this ConfigBuilder A_0, AbstractCommand A_1)
	{
		// A null rule is skipped, leaving the builder unchanged.
		if (A_1 != null)
		{
			A_0.aihr().ailc().Add(A_1);
		}
		return A_0;
	}

	public static ConfigBuilder RemoveRules(this ConfigBuilder A_0, Predicate<AbstractCommand> A_1)
	{
		// Removes every rule matching the predicate, including rules added earlier in the same
		// chain.
		A_0.aihr().ailc().RemoveAll(A_1);
		return A_0;
	}

	public static ConfigBuilder SetTimeout(this ConfigBuilder A_0, TimeSpan A_1)
	{
		A_0.aihr().ailj(A_1);
		return A_0;
	}

	public static ConfigBuilder SetCapacity(this ConfigBuilder A_0, uint A_1)
	{
		A_0.aihr().aill(A_1);
		return A_0;
	}

	public static ConfigBuilder SetPriority(this ConfigBuilder A_0, int A_1)
	{
		A_0.aiip().aimd(A_1);
		return A_0;
	}

	public static ConfigBuilder SetCollation(this ConfigBuilder A_0, IValueLookup A_1)
	{
		IValueLookup lookup = A_1;
		A_0.aiik(lookup);
		return A_0;
	}

	public static ConfigBuilder AddCallback(this ConfigBuilder A_0, Action<Page3> A_1)
	{
		A_0.aihp().Add(A_1);
		return A_0;
	}

	public static ConfigBuilder SetFilter(this ConfigBuilder A_0, string A_1, bool A_2)
	{
		// Wraps the name and flag in a NamedFilter2 and hands it to the factory overload.
		return A_0.SetFilter(new NamedFilter2(A_1, A_2));
	}

	public static ConfigBuilder SetFilter(this ConfigBuilder A_0, IResourceFactory A_1)
	{
		A_0.aihz().ailr(A_1);
		return A_0;
	}
}
