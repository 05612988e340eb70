namespace Aspose.Diagram.Internal.Rendering
{
	/// Constants that indicate the name of a country.
	public enum CountryCode
	{
		/// Default
		Default = 0,
		/// United States
		USA = 1,
		/// Canada
		Canada = 2,
		/// Latin America
		LatinAmeric = 3,
		/// Russia
		Russia = 7,
		/// Egypt
		Egypt = 20,
		/// Greece
		Greece = 30,
		/// Netherlands
		Netherlands = 31,
		/// Belgium
		Belgium = 32,
		/// France
		France = 33,
		/// Spain
		Spain = 34,
		/// Hungary
		Hungary = 36,
		/// Italy
		Italy = 39,
		/// Switzerland
		Switzerland = 41,
		/// Austria
		Austria = 43,
		/// United Kingdom
		UnitedKingdom = 44,
		/// Denmark
		Denmark = 45,
		/// Sweden
		Sweden = 46,
		/// Norway
		Norway = 47,
		/// Poland
		Poland = 48,
		/// Germany
		Germany = 49,
		/// Mexico
		Mexico = 52,
		/// Brazil
		Brazil = 55,
		/// Australia
		Australia = 61,
		/// New Zealand
		NewZealand = 64,
		/// Thailand
		Thailand = 66,
		/// Japan
		Japan = 81,
		/// South Korea
		SouthKorea = 82,
		/// Viet Nam
		VietNam = 84,
		/// China
		China = 86,
		/// Turkey
		Turkey = 90,
		/// India
		India = 91,
		/// Algeria
		Algeria = 213,
		/// Morocco
		Morocco = 216,
		/// Libya
		Libya = 218,
		/// Portugal
		Portugal = 351,
		/// Iceland
		Iceland = 354,
		/// Finland
		Finland = 358,
		/// Czech
		Czech = 420,
		/// Taiwan
		Taiwan = 886,
		/// Lebanon
		Lebanon = 961,
		/// Jordan
		Jordan = 962,
		/// Syria
		Syria = 963,
		/// Iraq
		Iraq = 964,
		/// Kuwait
		Kuwait = 965,
		/// Saudi Arabia
		Saudi = 966,
		/// United Arab Emirates
		UnitedArabEmirates = 971,
		/// Israel
		Israel = 972,
		/// Qatar
		Qatar = 974,
		/// Iran
		Iran = 981
	}
}
