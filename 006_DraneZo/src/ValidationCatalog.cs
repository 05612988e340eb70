using System;

/// <summary>
/// Catalog of validation rules and their builder.
/// </summary>
internal sealed partial class ValidationCatalog : CatalogBase, IDescribable, IIdentified, IExportable, ILookup, IBindable
{
	/// <summary>
	/// A predefined validation rule.
	/// </summary>
	public sealed partial class ValidationRule : ErrorDetail, IAttribute, ValidationCatalog.IRuleItem, IExportable
	{
		/// <summary>
		/// The rules are static and not readonly, so every builder shares these same instances.
		/// </summary>
		public static ValidationCatalog.ValidationRule RequiredRule = new ValidationCatalog.ValidationRule(StringResources.GetString(-1075891368));

		public static ValidationCatalog.ValidationRule SecondRule = new ValidationCatalog.ValidationRule(StringResources.GetString(-1076421978));

		public static ValidationCatalog.ValidationRule ThirdRule = new ValidationCatalog.ValidationRule(StringResources.GetString(-1076397441));

		public static ValidationCatalog.ValidationRule PatternRule = new ValidationCatalog.ValidationRule(StringResources.GetString(-1075890126));

		public static ValidationCatalog.ValidationRule FormatRule = new ValidationCatalog.ValidationRule(StringResources.GetString(-1076421974));
	}

	/// <summary>
	/// Builds a validation definition from rules and limits.
	/// </summary>
	public sealed class ValidationBuilder : ErrorDefinition, IMetadata, ValidationCatalog.IRuleBuilder, IExportable
	{
		/// <summary>
		/// The first two names match the keys written by WithMin and WithMax.
		/// </summary>
		private static string[] argumentNames = new string[]
		{
			StringResources.GetString(-1076421902),
			StringResources.GetString(-1076421912),
			StringResources.GetString(-1076422010)
		};

		/// <summary>
		/// Adds the given rules.
		/// </summary>
		public ValidationCatalog.ValidationBuilder WithRules(ValidationCatalog.IRuleItem[] rules)
		{
			// Each rule item is also an IAttribute, so the array is passed on as-is.
			IAttribute[] value = rules;
			this.AddAttributes(value);
			return this;
		}

		/// <summary>
		/// Adds the minimum value.
		/// </summary>
		public ValidationCatalog.ValidationBuilder WithMin(int value)
		{
			// Each call adds another attribute; calling it twice leaves two minimum entries rather
			// than replacing the first.
			this.AddAttributes(new IAttribute[]
			{
				new ErrorDetail(StringResources.GetString(-1076421902), new IntArgument(value), Array.Empty<Argument>())
			});
			return this;
		}

		/// <summary>
		/// Adds the maximum value.
		/// </summary>
		public ValidationCatalog.ValidationBuilder WithMax(int value)
		{
			// Like WithMin, repeated calls add entries instead of overwriting one.
			this.AddAttributes(new IAttribute[]
			{
				new ErrorDetail(StringResources.GetString(-1076421912), new IntArgument(value), Array.Empty<Argument>())
			});
			return this;
		}
	}
}
