/*
 * Converts between status strings from the string table and two enums. Each parser lower-cases its
 * input with the current culture and then tests the strings in turn. Null, empty or unmatched
 * input falls back to the first enum value. FormatCheckStatus maps back to the same strings and
 * uses the Status0 string for any value it does not list.
 */
using System;
using Aspose.Finance.Ofx.Bank;


	internal sealed class StatusConverter
	{

		public StatusConverter()
		{

		}

		/// <summary>
		/// Four strings map to Status0, Status1, Status100 and Status101, and the first of them
		/// only repeats the default.
		/// </summary>
		internal static CheckStatusEnum ParseCheckStatus(string status)
		{
			CheckStatusEnum retVal = CheckStatusEnum.Status0;

			if (!string.IsNullOrEmpty(status))
			{
				// ToLower applies the current culture's casing rules before the comparison.
				status = status.ToLower();

				if (status.Equals(StringTable2.fmp(1901582280)))
				{
					retVal = CheckStatusEnum.Status0;
				}
				else
					if (status.Equals(StringTable2.fmp(1901583466)))
					{
					retVal = CheckStatusEnum.Status1;
				}
				else
						if (status.Equals(StringTable2.fmp(1901585872)))
						{
					retVal = CheckStatusEnum.Status100;
				}
				else
							if (status.Equals(StringTable2.fmp(1901585882)))
							{
							retVal = CheckStatusEnum.Status101;
						}
			}

			return retVal;
		}

		internal static string FormatCheckStatus(CheckStatusEnum csStatus)
		{
			// This default covers enum values outside the four cases, so every input yields a
			// string.
			string retVal = StringTable2.fmp(1901582280);

			switch (csStatus)
			{
				case CheckStatusEnum.Status0:
					retVal = StringTable2.fmp(1901582280);
					break;
				case CheckStatusEnum.Status1:
					retVal = StringTable2.fmp(1901583466);
					break;
				case CheckStatusEnum.Status100:
					retVal = StringTable2.fmp(1901585872);
					break;
				case CheckStatusEnum.Status101:
					retVal = StringTable2.fmp(1901585882);
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Twelve strings map in order to Code0 through Code11, and unmatched input gives Code0,
		/// the same result as the first string.
		/// </summary>
		internal static StatusCode ParseTypeCode(string accountType)
		{
			StatusCode retVal = StatusCode.Code0;

			if (!string.IsNullOrEmpty(accountType))
			{
				accountType = accountType.ToLower();

				if (accountType.Equals(StringTable2.fmp(1901585860)))
				{
					retVal = StatusCode.Code0;
				}
				else
					if (accountType.Equals(StringTable2.fmp(1901585871)))
					{
					retVal = StatusCode.Code1;
				}
				else
						if (accountType.Equals(StringTable2.fmp(1901585910)))
						{
					retVal = StatusCode.Code2;
				}
				else
							if (accountType.Equals(StringTable2.fmp(1901585889)))
							{
							retVal = StatusCode.Code3;
						}
				else
								if (accountType.Equals(StringTable2.fmp(1901585896)))
								{
								retVal = StatusCode.Code4;
							}
				else
									if (accountType.Equals(StringTable2.fmp(1901585811)))
									{
									retVal = StatusCode.Code5;
								}
				else
										if (accountType.Equals(StringTable2.fmp(1901585818)))
										{
										retVal = StatusCode.Code6;
									}
				else
											if (accountType.Equals(StringTable2.fmp(1901585797)))
											{
											retVal = StatusCode.Code7;
										}
				else
												if (accountType.Equals(StringTable2.fmp(1901585804)))
												{
												retVal = StatusCode.Code8;
											}
				else
													if (accountType.Equals(StringTable2.fmp(1901585847)))
													{
													retVal = StatusCode.Code9;
												}
				else
														if (accountType.Equals(StringTable2.fmp(1901585854)))
														{
														retVal = StatusCode.Code10;
													}
				else
															if (accountType.Equals(StringTable2.fmp(1901585833)))
															{
															retVal = StatusCode.Code11;
														}
			}

			return retVal;
		}
	}
