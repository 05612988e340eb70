using System;
using System.Runtime.InteropServices;

/// <summary>
/// Cached powers of ten for fast number printing, looked up by the binary exponent of the value
/// being scaled.
/// </summary>
internal static class PowerCache {
	/// <summary>
	/// One table row: a 64-bit normalized significand together with the binary and decimal
	/// exponents it stands for.
	/// </summary>
	private sealed class PowerSpec {
		internal readonly ulong significand;

		internal readonly short binaryExponent;

		internal readonly short decimalExponent;

		internal PowerSpec(ulong pow10HiFirst, short binExpLoFirst, short decExpLoFirst) {
			significand = pow10HiFirst;
			binaryExponent = binExpLoFirst;
			decimalExponent = decExpLoFirst;
		}
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct CachedPower {
		internal readonly short decimalExponent;

		internal readonly ScaledNumber significand;

		public CachedPower(short decimalExponent, ScaledNumber cachedPower) {
			this.decimalExponent = decimalExponent;
			significand = cachedPower;
		}
	}

	/// <summary>
	/// The 87 entries are in ascending order of decimal exponent, from -348 to 340 in steps of 8.
	/// The index arithmetic in GetCachedPower depends on this order and spacing.
	/// </summary>
	private static readonly PowerSpec[] cachedPowers = new PowerSpec[87]
	{
		new PowerSpec(18054884314459144840uL, -1220, -348),
		new PowerSpec(13451937075301367670uL, -1193, -340),
		new PowerSpec(10022474136428063862uL, -1166, -332),
		new PowerSpec(14934650266808366570uL, -1140, -324),
		new PowerSpec(11127181549972568877uL, -1113, -316),
		new PowerSpec(16580792590934885855uL, -1087, -308),
		new PowerSpec(12353653155963782858uL, -1060, -300),
		new PowerSpec(18408377700990114895uL, -1034, -292),
		new PowerSpec(13715310171984221708uL, -1007, -284),
		new PowerSpec(10218702384817765436uL, -980, -276),
		new PowerSpec(15227053142812498563uL, -954, -268),
		new PowerSpec(11345038669416679861uL, -927, -260),
		new PowerSpec(16905424996341287883uL, -901, -252),
		new PowerSpec(12595523146049147757uL, -874, -244),
		new PowerSpec(9384396036005875287uL, -847, -236),
		new PowerSpec(13983839803942852151uL, -821, -228),
		new PowerSpec(10418772551374772303uL, -794, -220),
		new PowerSpec(15525180923007089351uL, -768, -212),
		new PowerSpec(11567161174868858868uL, -741, -204),
		new PowerSpec(17236413322193710309uL, -715, -196),
		new PowerSpec(12842128665889583758uL, -688, -188),
		new PowerSpec(9568131466127621947uL, -661, -180),
		new PowerSpec(14257626930069360058uL, -635, -172),
		new PowerSpec(10622759856335341974uL, -608, -164),
		new PowerSpec(15829145694278690180uL, -582, -156),
		new PowerSpec(11793632577567316726uL, -555, -148),
		new PowerSpec(17573882009934360870uL, -529, -140),
		new PowerSpec(13093562431584567480uL, -502, -132),
		new PowerSpec(9755464219737475723uL, -475, -124),
		new PowerSpec(14536774485912137811uL, -449, -116),
		new PowerSpec(10830740992659433045uL, -422, -108),
		new PowerSpec(16139061738043178685uL, -396, -100),
		new PowerSpec(12024538023802026127uL, -369, -92),
		new PowerSpec(17917957937422433684uL, -343, -84),
		new PowerSpec(13349918974505688015uL, -316, -76),
		new PowerSpec(9946464728195732843uL, -289, -68),
		new PowerSpec(14821387422376473014uL, -263, -60),
		new PowerSpec(11042794154864902060uL, -236, -52),
		new PowerSpec(16455045573212060422uL, -210, -44),
		new PowerSpec(12259964326927110867uL, -183, -36),
		new PowerSpec(18268770466636286478uL, -157, -28),
		new PowerSpec(13611294676837538539uL, -130, -20),
		new PowerSpec(10141204801825835212uL, -103, -12),
		new PowerSpec(15111572745182864684uL, -77, -4),
		new PowerSpec(11258999068426240000uL, -50, 4),
		new PowerSpec(16777216000000000000uL, -24, 12),
		new PowerSpec(12500000000000000000uL, 3, 20),
		new PowerSpec(9313225746154785156uL, 30, 28),
		new PowerSpec(13877787807814456755uL, 56, 36),
		new PowerSpec(10339757656912845936uL, 83, 44),
		new PowerSpec(15407439555097886824uL, 109, 52),
		new PowerSpec(11479437019748901445uL, 136, 60),
		new PowerSpec(17105694144590052135uL, 162, 68),
		new PowerSpec(12744735289059618216uL, 189, 76),
		new PowerSpec(9495567745759798747uL, 216, 84),
		new PowerSpec(14149498560666738074uL, 242, 92),
		new PowerSpec(10542197943230523224uL, 269, 100),
		new PowerSpec(15709099088952724970uL, 295, 108),
		new PowerSpec(11704190886730495818uL, 322, 116),
		new PowerSpec(17440603504673385349uL, 348, 124),
		new PowerSpec(12994262207056124023uL, 375, 132),
		new PowerSpec(9681479787123295682uL, 402, 140),
		new PowerSpec(14426529090290212157uL, 428, 148),
		new PowerSpec(10748601772107342003uL, 455, 156),
		new PowerSpec(16016664761464807395uL, 481, 164),
		new PowerSpec(11933345169920330789uL, 508, 172),
		new PowerSpec(17782069995880619868uL, 534, 180),
		new PowerSpec(13248674568444952270uL, 561, 188),
		new PowerSpec(9871031767461413346uL, 588, 196),
		new PowerSpec(14708983551653345445uL, 614, 204),
		new PowerSpec(10959046745042015199uL, 641, 212),
		new PowerSpec(16330252207878254650uL, 667, 220),
		new PowerSpec(12166986024289022870uL, 694, 228),
		new PowerSpec(18130221999122236476uL, 720, 236),
		new PowerSpec(13508068024458167312uL, 747, 244),
		new PowerSpec(10064294952495520794uL, 774, 252),
		new PowerSpec(14996968138956309548uL, 800, 260),
		new PowerSpec(11173611982879273257uL, 827, 268),
		new PowerSpec(16649979327439178909uL, 853, 276),
		new PowerSpec(12405201291620119593uL, 880, 284),
		new PowerSpec(9242595204427927429uL, 907, 292),
		new PowerSpec(13772540099066387757uL, 933, 300),
		new PowerSpec(10261342003245940623uL, 960, 308),
		new PowerSpec(15290591125556738113uL, 986, 316),
		new PowerSpec(11392378155556871081uL, 1013, 324),
		new PowerSpec(16975966327722178521uL, 1039, 332),
		new PowerSpec(12648080533535911531uL, 1066, 340)
	};

	internal static CachedPower GetCachedPower(int minExp, int targetExp) {
		// The decimal exponent needed is estimated from the binary one: 0.30102999566398114 is
		// log10(2), and minExp + 63 shifts the exponent to the top bit of a 64-bit significand.
		// For example minExp = -60 gives 3 * log10(2) ≈ 0.9, which rounds up to 1.
		double value = (double)(minExp + 64 - 1) * 0.30102999566398114;
		// Adding 348 moves the estimate onto the table's scale, whose first entry is 10^-348.
		// Later entries are 8 decimal steps apart.
		int a = 348 + (int)Math.Ceiling(value);
		// This is a rounding-up division by 8: k = 1 maps to entry 1 (10^-340) and k = 9 maps to
		// entry 2. The targetExp argument is not used; the choice depends only on minExp.
		int num = (a - 1) / 8 + 1;
		// There is no bounds check, so a minExp far enough out of range produces an index outside
		// 0..86 and throws.
		PowerSpec spec = cachedPowers[num];
		ScaledNumber cachedPower = new ScaledNumber(spec.significand, spec.binaryExponent);
		short decimalExponent = spec.decimalExponent;
		return new CachedPower(decimalExponent, cachedPower);
	}
}
