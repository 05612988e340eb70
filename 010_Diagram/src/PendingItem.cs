using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Diagram;

/// <summary>
/// A pending item that belongs to a shape and carries its placement settings.
/// </summary>
internal sealed class PendingItem
{
	private Stream dataStream;

	private string text;

	private string formula;

	private string name;

	private int start;

	private int left;

	private int right;

	private int top;

	internal bool Flagged;

	internal int Index;

	internal Shape SourceShape;

	internal string Expression;

	internal int Order;

	private bool visible = true;

	private bool enabled = true;

	internal int Category = -1;

	/// <summary>
	/// Initializes a new instance of the PendingItem class.
	/// </summary>
	/// <param name="shape">The shape.</param>
	/// <param name="index">The index.</param>
	internal PendingItem(Shape shape, int index)
	{
		this.Index = index;
		this.SourceShape = shape;
		// All four positions start at -100000 and keep that value until a setter or Parse replaces
		// it.
		this.start = this.left = this.right = this.top = -100000;
	}

	/// <summary>
	/// Initializes a new instance of the PendingItem class.
	/// </summary>
	internal PendingItem()
	{
		// Without a shape, the index is -1 and SourceShape stays null.
		this.Index = -1;
		this.start = this.left = this.right = this.top = -100000;
	}

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <returns>Return value.</returns>
	public string GetName()
	{
		return name;
	}

	/// <summary>
	/// Sets the name.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetName(string value)
	{
		name = value;
	}

	/// <summary>
	/// Gets the data stream.
	/// </summary>
	/// <returns>Return value.</returns>
	public Stream GetDataStream()
	{
		return dataStream;
	}

	/// <summary>
	/// Sets the data stream.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetDataStream(Stream value)
	{
		dataStream = value;
	}

	/// <summary>
	/// Gets the text.
	/// </summary>
	/// <returns>Return value.</returns>
	public string GetText()
	{
		return text;
	}

	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetText(string value)
	{
		text = value;
	}

	/// <summary>
	/// Gets the formula.
	/// </summary>
	/// <returns>Return value.</returns>
	public string GetFormula()
	{
		return formula;
	}

	/// <summary>
	/// Sets the formula.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetFormula(string value)
	{
		formula = value;
	}

	/// <summary>
	/// Gets the start.
	/// </summary>
	/// <returns>Return value.</returns>
	public int GetStart()
	{
		return start;
	}

	/// <summary>
	/// Sets the start.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetStart(int value)
	{
		start = value;
	}

	/// <summary>
	/// Gets the left.
	/// </summary>
	/// <returns>Return value.</returns>
	public int GetLeft()
	{
		return left;
	}

	/// <summary>
	/// Sets the left.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetLeft(int value)
	{
		left = value;
	}

	/// <summary>
	/// Gets the right.
	/// </summary>
	/// <returns>Return value.</returns>
	public int GetRight()
	{
		return right;
	}

	/// <summary>
	/// Sets the right.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetRight(int value)
	{
		right = value;
	}

	/// <summary>
	/// Gets the top.
	/// </summary>
	/// <returns>Return value.</returns>
	public int GetTop()
	{
		return top;
	}

	/// <summary>
	/// Sets the top.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetTop(int value)
	{
		top = value;
	}

	/// <summary>
	/// Gets whether the item is visible.
	/// </summary>
	/// <returns>Return value.</returns>
	public bool GetVisible()
	{
		return visible;
	}

	/// <summary>
	/// Sets whether the item is visible.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetVisible(bool value)
	{
		visible = value;
	}

	/// <summary>
	/// Gets whether the item is enabled.
	/// </summary>
	/// <returns>Return value.</returns>
	public bool GetEnabled()
	{
		return enabled;
	}

	/// <summary>
	/// Sets whether the item is enabled.
	/// </summary>
	/// <param name="value">The value.</param>
	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// Parses a list of key/value settings and applies them.
	/// </summary>
	/// <param name="source">The value.</param>
	/// <param name="baseValue">The base value for length conversion.</param>
	internal void Parse(string source, int baseValue)
	{
		// A null or empty source leaves every field unchanged.
		if (string.IsNullOrEmpty(source))
		{
			return;
		}

		KeyValueParser parser = new KeyValueParser();
		parser.SetSource(source);
		int rightValue;
		int topValue;
		int orderValue;
		List<PropertyEntry> entries = parser.ParseAll();
		string key;
		// Entries are applied in order, so when a key repeats, the last entry wins.
		foreach (PropertyEntry entry in entries)
		{
			if ((key = entry.GetLeft().ToLower()) != null)
			{
				// The key table is built on first use and kept in a shared static field, so later
				// calls reuse it. Keys are lowercased before lookup and match only lowercase table
				// entries.
				if (LookupTables.abss == null)
				{
					Dictionary<string, int> table = new Dictionary<string, int>(7);
					table.Add(StringTable.GetString2(-231469342), 0);
					table.Add(StringTable.GetString2(-231449811), 1);
					table.Add(StringTable.GetString2(-231449744), 2);
					table.Add(StringTable.GetString2(-231430631), 3);
					table.Add(StringTable.GetString2(-231430419), 4);
					table.Add(StringTable.GetString2(-231469956), 5);
					table.Add(StringTable.GetString2(-231468087), 6);
					LookupTables.abss = table;
				}

				int caseIndex;
				// Keys not in the table are skipped without changing anything.
				if (LookupTables.abss.TryGetValue(key, out caseIndex))
				{
					switch (caseIndex)
					{
						// This key is recognized but leaves the item unchanged.
						case 0:
							{
								continue;
							}

						case 1:
							{
								// Left and start take the converted value as is, including zero or
								// negative results. The (int) cast drops any fraction, so 12.75
								// points becomes 12.
								this.SetLeft((int)DiagramHelpers2.ParseLengthInPoints(baseValue, entry.GetRight(), -1));
								continue;
							}

						case 2:
							{
								this.SetStart((int)DiagramHelpers2.ParseLengthInPoints(baseValue, entry.GetRight(), -1));
								continue;
							}

						case 3:
							{
								rightValue = (int)DiagramHelpers2.ParseLengthInPoints(baseValue, entry.GetRight(), -1);
								// Right is applied only when positive; zero or a negative result
								// keeps the previous value, which may still be the -100000 start
								// value.
								if (rightValue <= 0)
								{
									continue;
								}

								this.SetRight(rightValue);
								continue;
							}

						case 4:
							{
								// Top follows the same rule as right: only a positive result
								// replaces the current value.
								topValue = (int)DiagramHelpers2.ParseLengthInPoints(baseValue, entry.GetRight(), -1);
								if (topValue <= 0)
								{
									continue;
								}

								this.SetTop(topValue);
								continue;
							}

						case 5:
							{
								// Order goes through the same length conversion, but zero is
								// accepted here; only a negative result is ignored.
								orderValue = (int)DiagramHelpers2.ParseLengthInPoints(baseValue, entry.GetRight(), -1);
								if (orderValue < 0)
								{
									continue;
								}

								this.Order = orderValue;
								continue;
							}

						case 6:
							{
								// The expression is stored as raw text with no length conversion.
								this.Expression = entry.GetRight();
								break;
							}
					}
				}
			}
		}
	}
}
