/*
 * Checks a number stored at an index in the document against an expected value, and rewrites it
 * when fixing is enabled. Each method requires an IndexKey and throws for any other key. It rounds
 * the stored number before comparing and returns Unchanged on a match. On a mismatch it returns
 * Failed when fixing is disabled. Otherwise it writes the normalized value and returns Updated.
 * The two methods differ only in that the X path reports the mismatch to the log.
 */
using System;

internal sealed class FieldValueUpdater : IScaleCalculator
{
	private readonly ValidationContext context;

	private readonly DocumentNode2 document;

	private readonly string fieldName;

	public FieldValueUpdater(ValidationContext context, DocumentNode2 document, string fieldName)
	{
		this.context = context;
		this.document = document;
		this.fieldName = fieldName;
	}

	public bool IsScaled()
	{
		return true;
	}

	public ValidationResult2 ComputeScaleX(LookupKey key, double value)
	{
		IndexKey indexKey = default(IndexKey);
		if (key is IndexKey)
		{
			indexKey = (IndexKey)key;
		}
		// A null key or a key of any other type lands here. The thrown message includes the
		// source's file name.
		if (indexKey == null)
		{
			throw new Exception(string.Format(StringTable2.GetString2(2121688400), context.Source.GetInfo().GetFileName()));
		}
		// The stored value is rounded with the document's settings, so small stored differences
		// still count as equal.
		double num = NumberHelper.Round(NumberHelper.GetValue(document, indexKey.GetIndex()), document);
		if (NumberHelper.AreEqual(value, num))
		{
			return ValidationResult2.Unchanged;
		}
		// The report is made before the fix option is checked, so every X mismatch is logged
		// whether or not it gets fixed.
		context.Log.Report(StringTable2.GetString2(2122068763), fieldName, context.Source.GetInfo().GetPath(), context.PageIndex, string.Format(StringTable2.GetString2(2121688358), context.Source.GetInfo().GetTitle()), true);
		if (!context.Options.IsFixEnabled())
		{
			return ValidationResult2.Failed;
		}
		ArrayWriter.SetValue(document, indexKey.GetIndex(), NumberHelper.Normalize(value, document));
		return ValidationResult2.Updated;
	}

	public ValidationResult2 ComputeScaleY(LookupKey key, double value)
	{
		IndexKey indexKey = default(IndexKey);
		if (key is IndexKey)
		{
			indexKey = (IndexKey)key;
		}
		if (indexKey == null)
		{
			throw new Exception(string.Format(StringTable2.GetString2(2121688400), context.Source.GetInfo().GetFileName()));
		}
		double num = NumberHelper.Round(NumberHelper.GetValue(document, indexKey.GetIndex()), document);
		if (NumberHelper.AreEqual(value, num))
		{
			return ValidationResult2.Unchanged;
		}
		// The Y path makes no log report; otherwise it follows the same Failed or Updated rules as
		// the X path.
		if (!context.Options.IsFixEnabled())
		{
			return ValidationResult2.Failed;
		}
		ArrayWriter.SetValue(document, indexKey.GetIndex(), NumberHelper.Normalize(value, document));
		return ValidationResult2.Updated;
	}
}
