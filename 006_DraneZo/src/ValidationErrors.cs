/*
 * Builds validation errors that each carry two integer arguments under two fixed detail names. The
 * three factories differ only in the error's name key; each creates the error, then attaches both
 * details in the order first, second. WithArguments adds further attributes to an existing error
 * and returns it for chaining.
 */
using System;

/// <summary>
/// Catalog of validation errors.
/// </summary>
internal sealed partial class ValidationErrors : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable
{
	/// <summary>
	/// A validation error that carries two integer arguments.
	/// </summary>
	public sealed partial class ValidationError : ErrorDefinition, ValidationErrors.IErrorSource, IMetadata, IExportable
	{
		/// <summary>
		/// Holds the same two keys the factories use as detail names, in the same order.
		/// </summary>
		private static readonly string[] argumentNames = new string[]
		{
			StringResources.GetString(-1076421524),
			StringResources.GetString(-1076421631)
		};

		public static ValidationErrors.ValidationError CreateFirst(int first, int second)
		{
			ValidationErrors.ValidationError error = new ValidationErrors.ValidationError(StringResources.GetString(-1076421594));
			// CreateFirst(3, 7) attaches a detail with IntArgument(3) under the first key, then
			// IntArgument(7) under the second.
			error.AddAttributes(new IAttribute[]
			{
				new ErrorDetail(StringResources.GetString(-1076421524), new IntArgument(first), Array.Empty<Argument>()),
				new ErrorDetail(StringResources.GetString(-1076421631), new IntArgument(second), Array.Empty<Argument>())
			});
			return error;
		}

		public static ValidationErrors.ValidationError CreateSecond(int first, int second)
		{
			ValidationErrors.ValidationError error = new ValidationErrors.ValidationError(StringResources.GetString(-1076421674));
			error.AddAttributes(new IAttribute[]
			{
				new ErrorDetail(StringResources.GetString(-1076421524), new IntArgument(first), Array.Empty<Argument>()),
				new ErrorDetail(StringResources.GetString(-1076421631), new IntArgument(second), Array.Empty<Argument>())
			});
			return error;
		}

		public static ValidationErrors.ValidationError CreateThird(int first, int second)
		{
			ValidationErrors.ValidationError error = new ValidationErrors.ValidationError(StringResources.GetString(-1076421694));
			error.AddAttributes(new IAttribute[]
			{
				new ErrorDetail(StringResources.GetString(-1076421524), new IntArgument(first), Array.Empty<Argument>()),
				new ErrorDetail(StringResources.GetString(-1076421631), new IntArgument(second), Array.Empty<Argument>())
			});
			return error;
		}

		/// <summary>
		/// Mutates and returns this same error; the IErrorArgument array passes as IAttribute[] by
		/// array covariance.
		/// </summary>
		public ValidationErrors.ValidationError WithArguments(ValidationErrors.IErrorArgument[] arry)
		{
			IAttribute[] value = arry;
			this.AddAttributes(value);
			return this;
		}
	}
}
