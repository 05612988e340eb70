/*
 * Translates between integer codes and ValueType kinds in both directions. ToAlgorithmKind maps
 * each code from 8450 to 8493 to a kind and every other code to Unknown. ToCode maps kinds back,
 * returning 8449 for Unknown and for any kind it does not list. The two maps are not exact
 * inverses, so a code does not always survive a round trip.
 */
using System;

internal sealed class DataValueConverter
{
	internal static ValueType ToAlgorithmKind(int value)
	{
		switch (value)
		{
		// Codes in this group leave the switch and reach the final return, so they give Unknown
		// exactly as unmatched codes do; for example, 4096 and 8449 both yield Unknown.
		case 4096:
		case 4097:
		case 4098:
		case 4099:
		case 4352:
		case 4353:
		case 4354:
		case 4355:
		case 8192:
		case 8448:
		case 8449:
		case 2048:
		case 8703:
		case 8704:
		case 9216:
		case 10240:
		case 16384:
		case 16385:
		case 16386:
		case 16387:
		case 16640:
		case 16641:
		case 16642:
		case 16643:
		case 16644:
		case 18433:
		case 18434:
		case 18435:
			break;
		// Example: 8450 gives Kind35, and ToCode turns Kind35 back into 8450.
		case 8450:
		{
			return ValueType.Kind35;
		}
		case 8451:
		{
			return ValueType.Kind6;
		}
		case 8452:
		{
			return ValueType.Kind22;
		}
		case 8453:
		{
			return ValueType.Kind4;
		}
		case 8454:
		{
			return ValueType.Kind26;
		}
		case 8455:
		{
			return ValueType.Kind24;
		}
		case 8456:
		{
			return ValueType.Kind30;
		}
		case 8457:
		{
			return ValueType.Kind19;
		}
		case 8458:
		{
			return ValueType.Kind21;
		}
		case 8459:
		{
			return ValueType.Kind25;
		}
		case 8460:
		{
			return ValueType.Kind41;
		}
		case 8461:
		{
			return ValueType.Kind40;
		}
		// Two codes share Kind20, so ToCode cannot restore both: 8463 maps to Kind20, and ToCode
		// turns Kind20 into 8462.
		case 8462:
		case 8463:
		{
			return ValueType.Kind20;
		}
		case 8464:
		{
			return ValueType.Kind37;
		}
		case 8465:
		{
			return ValueType.Kind38;
		}
		case 8466:
		{
			return ValueType.Kind39;
		}
		case 8467:
		{
			return ValueType.Kind13;
		}
		case 8468:
		{
			return ValueType.Kind8;
		}
		case 8469:
		{
			return ValueType.Kind36;
		}
		case 8470:
		{
			return ValueType.Kind15;
		}
		case 8471:
		{
			return ValueType.Kind27;
		}
		case 8472:
		{
			return ValueType.Kind31;
		}
		case 8473:
		{
			return ValueType.Kind32;
		}
		case 8474:
		{
			return ValueType.Kind34;
		}
		case 8475:
		{
			return ValueType.Kind10;
		}
		case 8476:
		{
			return ValueType.Kind43;
		}
		case 8477:
		{
			return ValueType.Kind44;
		}
		case 8478:
		{
			return ValueType.Kind12;
		}
		case 8479:
		{
			return ValueType.Kind11;
		}
		case 8480:
		{
			return ValueType.Kind2;
		}
		case 8481:
		{
			return ValueType.Kind42;
		}
		case 8482:
		{
			return ValueType.Kind9;
		}
		case 8483:
		{
			return ValueType.Kind33;
		}
		case 8484:
		{
			return ValueType.Kind17;
		}
		case 8485:
		{
			return ValueType.Kind1;
		}
		case 8486:
		{
			return ValueType.Kind23;
		}
		case 8487:
		{
			return ValueType.Kind3;
		}
		case 8488:
		{
			return ValueType.Kind5;
		}
		case 8489:
		{
			return ValueType.Kind14;
		}
		case 8490:
		{
			return ValueType.Kind16;
		}
		case 8491:
		{
			return ValueType.Kind18;
		}
		case 8492:
		{
			return ValueType.Kind28;
		}
		case 8493:
		{
			return ValueType.Kind29;
		}
		// Any code outside the listed cases, such as 8494, returns Unknown.
		default:
		{
			return ValueType.Unknown;
		}
		}
		return ValueType.Unknown;
	}

	/// <summary>
	/// Picks one of three if-chains by comparing the kind with Kind19 and Kind31, so it relies on
	/// the numeric order of ValueType; a kind routed to a chain that does not name it returns 8449.
	/// </summary>
	internal static int ToCode(ValueType value)
	{
		if (value <= ValueType.Kind19)
		{
			if (value != ValueType.Kind1)
			{
				if (value != ValueType.Kind2)
				{
					if (value != ValueType.Kind3)
					{
						if (value != ValueType.Kind4)
						{
							if (value != ValueType.Kind5)
							{
								if (value != ValueType.Kind6)
								{
									// Kind7 and Kind8 share this test; the check in the else
									// branch gives 8468 for Kind8 and 8463 for Kind7, a kind that
									// ToAlgorithmKind never returns.
									if (value != ValueType.Kind7 && value != ValueType.Kind8)
									{
										if (value != ValueType.Kind9)
										{
											if (value != ValueType.Kind10)
											{
												if (value != ValueType.Kind11)
												{
													if (value != ValueType.Kind12)
													{
														if (value != ValueType.Kind13)
														{
															if (value != ValueType.Kind14)
															{
																if (value != ValueType.Kind15)
																{
																	if (value != ValueType.Kind16)
																	{
																		if (value != ValueType.Kind17)
																		{
																			if (value != ValueType.Kind18)
																			{
																				if (value != ValueType.Kind19)
																				{
																					// A kind in this range that is not named falls back
																					// to 8449, the same code Unknown gets.
																					return 8449;
																				}
																				return 8457;
																			}
																			return 8491;
																		}
																		return 8484;
																	}
																	return 8490;
																}
																return 8470;
															}
															return 8489;
														}
														return 8467;
													}
													return 8478;
												}
												return 8479;
											}
											return 8475;
										}
										return 8482;
									}
									if (value == ValueType.Kind8)
									{
										return 8468;
									}
									return 8463;
								}
								return 8451;
							}
							return 8488;
						}
						return 8453;
					}
					return 8487;
				}
				return 8480;
			}
			return 8485;
		}
		// Second range, covering Kind20 through Kind31.
		if (value <= ValueType.Kind31)
		{
			if (value != ValueType.Kind20)
			{
				if (value != ValueType.Kind21)
				{
					if (value != ValueType.Kind22)
					{
						if (value != ValueType.Kind23)
						{
							if (value != ValueType.Kind24)
							{
								if (value != ValueType.Kind25)
								{
									if (value != ValueType.Kind26)
									{
										if (value != ValueType.Kind27)
										{
											if (value != ValueType.Kind28)
											{
												if (value != ValueType.Kind29)
												{
													if (value != ValueType.Kind30)
													{
														if (value != ValueType.Kind31)
														{
															return 8449;
														}
														return 8472;
													}
													return 8456;
												}
												return 8493;
											}
											return 8492;
										}
										return 8471;
									}
									return 8454;
								}
								return 8459;
							}
							return 8455;
						}
						return 8486;
					}
					return 8452;
				}
				return 8458;
			}
			// Kind20 gets 8462 even when it came from 8463.
			return 8462;
		}
		// Remaining kinds, from Kind32 upward.
		if (value != ValueType.Kind32)
		{
			if (value != ValueType.Kind33)
			{
				if (value != ValueType.Kind34)
				{
					if (value != ValueType.Kind35)
					{
						if (value != ValueType.Kind36)
						{
							if (value != ValueType.Kind37)
							{
								if (value != ValueType.Kind38)
								{
									if (value != ValueType.Kind39)
									{
										if (value != ValueType.Kind40)
										{
											if (value != ValueType.Kind41)
											{
												if (value != ValueType.Kind42)
												{
													if (value != ValueType.Kind43)
													{
														if (value != ValueType.Kind44)
														{
															// Unknown and any leftover kind both give 8449,
															// which ToAlgorithmKind maps back to Unknown, so
															// Unknown round-trips.
															if (value != ValueType.Unknown)
															{
																return 8449;
															}
															return 8449;
														}
														return 8477;
													}
													return 8476;
												}
												return 8481;
											}
											return 8460;
										}
										return 8461;
									}
									return 8466;
								}
								return 8465;
							}
							return 8464;
						}
						return 8469;
					}
					return 8450;
				}
				return 8474;
			}
			return 8483;
		}
		return 8473;
	}
}
