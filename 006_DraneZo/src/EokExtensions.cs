/*
 * Fluent extension methods for RequestBuilder. Each one writes a value into the builder itself or
 * into one of its parts (section, item list, time settings, int settings, item filter, action
 * list) and returns the same builder so calls can be chained. Some methods only wrap others:
 * WithInstance goes through WithItem, WithNamedEntry through WithEntry, and the parameterless
 * WithErrorHandler through its handler overload. WithHandler does not call its handler at once; it
 * queues it as an action that later sets a converter on the ExecutionContext.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal static class EokExtensions
{
	public static RequestBuilder WithFlag(this RequestBuilder builder, bool value)
	{
		builder.SetFlag(value);
		return builder;
	}

	public static RequestBuilder WithJvl(this RequestBuilder builder, JvlValue value)
	{
		builder.GetSection().SetJvl(value);
		return builder;
	}

	public static RequestBuilder WithBoolOption(this RequestBuilder builder, bool value)
	{
		builder.GetSection().SetBoolOption(value);
		return builder;
	}

	public static RequestBuilder WithOpl(this RequestBuilder builder, OplValue value)
	{
		builder.GetSection().SetOpl(value);
		return builder;
	}

	/// <summary>
	/// The new() constraint creates a fresh T on each call, so calling it twice adds two separate
	/// instances.
	/// </summary>
	public static RequestBuilder WithInstance<T>(this RequestBuilder builder) where T : IValueLookup, new()
	{
		return WithItem(builder, new T());
	}

	public static RequestBuilder WithItem(this RequestBuilder builder, IValueLookup item)
	{
		builder.GetItemList().GetItems().Add(item);
		return builder;
	}

	public static RequestBuilder WithInt(this RequestBuilder builder, int value)
	{
		builder.GetTimeSettings().SetInt(value);
		return builder;
	}

	public static RequestBuilder WithCulture(this RequestBuilder builder, CultureInfo culture)
	{
		builder.SetCulture(culture);
		return builder;
	}

	public static RequestBuilder WithTimeZone(this RequestBuilder builder, TimeZoneInfo timeZone)
	{
		builder.SetTimeZone(timeZone);
		return builder;
	}

	/// <summary>
	/// Stores the negation, so WithInverted(true) calls SetEnabled(false).
	/// </summary>
	public static RequestBuilder WithInverted(this RequestBuilder builder, bool value)
	{
		builder.SetEnabled(!value);
		return builder;
	}

	/// <summary>
	/// AddRange appends, so types added by earlier calls stay in the list.
	/// </summary>
	public static RequestBuilder WithTypes(this RequestBuilder builder, Type[] types)
	{
		builder.GetItemList().GetTypes().AddRange(types);
		return builder;
	}

	/// <summary>
	/// The handler is captured now and runs only when the queued action is invoked; its result then
	/// becomes that context's converter.
	/// </summary>
	public static RequestBuilder WithHandler(this RequestBuilder builder, Func<ExecutionContext, IValueConverter2> handler)
	{
		HandlerClosure closure = new HandlerClosure();
		closure.Handler = handler;
		builder.GetActions().Add(new Action<ExecutionContext>(closure.Dispatch));
		return builder;
	}

	public static RequestBuilder WithSortOrder(this RequestBuilder builder, RequestBuilder.SortOrder order)
	{
		builder.GetItemList().SetSortOrder(order);
		return builder;
	}

	public static RequestBuilder WithListFlag(this RequestBuilder builder, bool value)
	{
		builder.GetItemList().SetListFlag(value);
		return builder;
	}

	public static RequestBuilder WithListToggle(this RequestBuilder builder, bool value)
	{
		builder.GetItemList().SetListToggle(value);
		return builder;
	}

	public static RequestBuilder WithErrorHandler(this RequestBuilder builder)
	{
		// Passes a handler that returns true for every input.
		return WithErrorHandler(builder, e => true);
	}

	public static RequestBuilder WithErrorHandler(this RequestBuilder builder, RequestBuilder.ErrorHandler handler)
	{
		builder.GetItemList().SetErrorHandler(handler);
		return builder;
	}

	/// <summary>
	/// A null shape is skipped, and the builder is returned unchanged.
	/// </summary>
	public static RequestBuilder AddKgq(this RequestBuilder builder, ShapeBase2 shape)
	{
		if (shape != null)
		{
			builder.GetTimeSettings().GetShapes().Add(shape);
		}
		return builder;
	}

	/// <summary>
	/// Removes every shape that matches the predicate from the time settings' shape list.
	/// </summary>
	public static RequestBuilder RemoveWhere(this RequestBuilder builder, Predicate<ShapeBase2> match)
	{
		builder.GetTimeSettings().GetShapes().RemoveAll(match);
		return builder;
	}

	public static RequestBuilder WithTimeSpan(this RequestBuilder builder, TimeSpan value)
	{
		builder.GetTimeSettings().SetTimeSpan(value);
		return builder;
	}

	public static RequestBuilder WithUint(this RequestBuilder builder, uint value)
	{
		builder.GetTimeSettings().SetUint(value);
		return builder;
	}

	/// <summary>
	/// Writes to the int settings part, not to the time settings that WithInt uses.
	/// </summary>
	public static RequestBuilder WithIntSetting(this RequestBuilder builder, int value)
	{
		builder.GetIntSettings().SetValue(value);
		return builder;
	}

	public static RequestBuilder WithUhg(this RequestBuilder builder, EvaluatorBase2 evaluator)
	{
		builder.SetEvaluator(evaluator);
		return builder;
	}

	public static RequestBuilder AddAction(this RequestBuilder builder, Action<ExecutionContext> action)
	{
		builder.GetActions().Add(action);
		return builder;
	}

	/// <summary>
	/// Wraps the name and flag in a NamedEntry3 and hands it to WithEntry.
	/// </summary>
	public static RequestBuilder WithNamedEntry(this RequestBuilder builder, string name, bool flag)
	{
		return WithEntry(builder, new NamedEntry3(name, flag));
	}

	public static RequestBuilder WithEntry(this RequestBuilder builder, IAdapter entry)
	{
		builder.GetItemFilter().SetEntry(entry);
		return builder;
	}

	/// <summary>
	/// Holds the handler so that Dispatch can serve as an Action&lt;ExecutionContext&gt;.
	/// </summary>
	private sealed class HandlerClosure
	{
		public Func<ExecutionContext, IValueConverter2> Handler;

		/// <summary>
		/// The context passed to the handler is the same one that receives its result.
		/// </summary>
		internal void Dispatch(ExecutionContext context)
		{
			context.SetConverter(this.Handler(context));
		}

	}

}
