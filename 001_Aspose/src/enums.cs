/// <summary>
/// Defines six int-backed code tables with no methods or state of their own: a few element kinds, a
/// set of data type codes, paper sources, error reporting modes, formula value kinds, and a long
/// list of worksheet function codes. Because these are plain C# enums, casting an int that matches
/// no member still yields a value of the enum type, and Enum.IsDefined reports false for it.
/// Several tables skip values, and WorksheetFunctionCode gives some numbers two names, so looking
/// up the name of a code can return either name.
/// </summary>
internal enum XmlElementKind : int {
	TxBody_EndParaRPr = 1,

	AttrList = 4,

	ExtList = 5,
}

/// <summary>
/// The scalar, array, Xy and box codes follow an arithmetic pattern. For example, Sint16 is 195,
/// Sint16Array is 203 (195 + 8), Sint16Xy is 211 (195 + 16) and Sint16Box is 227 (195 + 32). No
/// member has the value 0, so default(DataTypeCode) has no name.
/// </summary>
internal enum DataTypeCode : int {
	/// <summary>
	/// The attribute and embedded codes, 248 through 251, sit above every shape-plus-type code. The
	/// highest of those, Real32Box, is 229.
	/// </summary>
	AttrUbyte = 248,

	AttrUint16 = 249,

	EmbeddedData = 250,

	EmbeddedDataByte = 251,

	/// <summary>
	/// The members are not listed in numeric order, so declaration order does not match value
	/// order. Real32 at 197 follows the embedded codes at 250 and 251, and Ubyte, the lowest scalar
	/// code at 192, comes later.
	/// </summary>
	Real32 = 197,

	Real32Array = 205,

	Real32Box = 229,

	Real32Xy = 213,

	Sint16 = 195,

	Sint16Array = 203,

	Sint16Box = 227,

	Sint16Xy = 211,

	Sint32 = 196,

	Sint32Array = 204,

	Sint32Box = 228,

	Sint32Xy = 212,

	/// <summary>
	/// Within each group the offset from its base is the same for each element type. Ubyte is +0,
	/// Uint16 +1, Uint32 +2, Sint16 +3, Sint32 +4 and Real32 +5, as checked against all four
	/// groups.
	/// </summary>
	Ubyte = 192,

	UbyteArray = 200,

	UbyteBox = 224,

	UbyteXy = 208,

	Uint16 = 193,

	Uint16Array = 201,

	Uint16Box = 225,

	Uint16Xy = 209,

	Uint32 = 194,

	Uint32Array = 202,

	Uint32Box = 226,

	Uint32Xy = 210,
}

/// <summary>
/// The default value 0 is named DefaultSource, so a zero-initialized field reads as a valid member.
/// The values run contiguously from 0 to 7.
/// </summary>
internal enum PaperSource : int {
	DefaultSource = 0,

	AutoSelect = 1,

	ManualFeed = 2,

	MultiPurposeTray = 3,

	UpperCassette = 4,

	LowerCassette = 5,

	EnvelopeTray = 6,

	ThirdCassette = 7,
}

/// <summary>
/// The members run contiguously from 0 to 6, and 0 (NoReporting) is the default.
/// </summary>
internal enum ErrorReportingMode : int {
	NoReporting = 0,

	BackChannel = 1,

	ErrorPage = 2,

	/// <summary>
	/// Numerically, 3 equals BackChannel | ErrorPage. The type has no Flags attribute, though, and
	/// the NW members do not follow that pattern: 4 | 5 is 5, not 6. So treat each value as a
	/// distinct code rather than combining them bitwise.
	/// </summary>
	BackChAndErrPage = 3,

	NWBackChannel = 4,

	NWErrorPage = 5,

	NWBackChAndErrPage = 6,
}

/// <summary>
/// Div is 0, so an unassigned FormulaValueKind field reads as Div, not as Number or Null. This
/// type's NA is separate from WorksheetFunctionCode.NA.
/// </summary>
internal enum FormulaValueKind : int {
	Div = 0,

	Invalid = 1,

	NA = 2,

	Name = 3,

	Null = 4,

	Number = 5,

	Ref = 6,

	Recursive = 7,

	Value = 8,
}

/// <summary>
/// The values are int codes with gaps. A cast from a raw number that lands in a gap gives an
/// unnamed value. COUNT is 0, so default(WorksheetFunctionCode) is COUNT.
/// </summary>
internal enum WorksheetFunctionCode : int {
	COUNT = 0,

	IF = 1,

	ISNA = 2,

	ISERROR = 3,

	SUM = 4,

	AVERAGE = 5,

	MIN = 6,

	MAX = 7,

	ROW = 8,

	COLUMN = 9,

	NA = 10,

	NPV = 11,

	STDEV = 12,

	DOLLAR = 13,

	FIXED = 14,

	SIN = 15,

	COS = 16,

	TAN = 17,

	ATAN = 18,

	PI = 19,

	SQRT = 20,

	EXP = 21,

	LN = 22,

	LOG10 = 23,

	ABS = 24,

	INT = 25,

	SIGN = 26,

	ROUND = 27,

	LOOKUP = 28,

	INDEX = 29,

	REPT = 30,

	MID = 31,

	LEN = 32,

	VALUE = 33,

	TRUE = 34,

	FALSE = 35,

	AND = 36,

	OR = 37,

	NOT = 38,

	MOD = 39,

	DCOUNT = 40,

	DSUM = 41,

	DAVERAGE = 42,

	DMIN = 43,

	DMAX = 44,

	DSTDEV = 45,

	VAR = 46,

	DVAR = 47,

	TEXT = 48,

	LINEST = 49,

	TREND = 50,

	LOGEST = 51,

	GROWTH = 52,

	GOTO = 53,

	HALT = 54,

	RETURN = 55,

	PV = 56,

	FV = 57,

	NPER = 58,

	PMT = 59,

	RATE = 60,

	MIRR = 61,

	IRR = 62,

	RAND = 63,

	MATCH = 64,

	DATE = 65,

	TIME = 66,

	DAY = 67,

	MONTH = 68,

	YEAR = 69,

	WEEKDAY = 70,

	HOUR = 71,

	MINUTE = 72,

	SECOND = 73,

	NOW = 74,

	AREAS = 75,

	ROWS = 76,

	COLUMNS = 77,

	OFFSET = 78,

	ABSREF = 79,

	RELREF = 80,

	ARGUMENT = 81,

	SEARCH = 82,

	TRANSPOSE = 83,

	ERROR = 84,

	STEP = 85,

	TYPE = 86,

	ECHO = 87,

	SET_NAME = 88,

	CALLER = 89,

	DEREF = 90,

	WINDOWS = 91,

	/// <summary>
	/// No member has the value 92, so the sequence jumps from WINDOWS at 91 to DOCUMENTS at 93.
	/// </summary>
	DOCUMENTS = 93,

	ACTIVE_CELL = 94,

	SELECTION = 95,

	RESULT = 96,

	ATAN2 = 97,

	ASIN = 98,

	ACOS = 99,

	CHOOSE = 100,

	HLOOKUP = 101,

	VLOOKUP = 102,

	LINKS = 103,

	INPUT = 104,

	ISREF = 105,

	GET_FORMULA = 106,

	GET_NAME = 107,

	SET_VALUE = 108,

	LOG = 109,

	EXEC = 110,

	CHAR = 111,

	LOWER = 112,

	UPPER = 113,

	PROPER = 114,

	LEFT = 115,

	RIGHT = 116,

	EXACT = 117,

	TRIM = 118,

	REPLACE = 119,

	SUBSTITUTE = 120,

	CODE = 121,

	NAMES = 122,

	DIRECTORY = 123,

	FIND = 124,

	CELL = 125,

	ISERR = 126,

	ISTEXT = 127,

	ISNUMBER = 128,

	ISBLANK = 129,

	T = 130,

	N = 131,

	FOPEN = 132,

	FCLOSE = 133,

	FSIZE = 134,

	FREADLN = 135,

	FREAD = 136,

	FWRITELN = 137,

	FWRITE = 138,

	FPOS = 139,

	DATEVALUE = 140,

	TIMEVALUE = 141,

	SLN = 142,

	SYD = 143,

	DDB = 144,

	GET_DEF = 145,

	REFTEXT = 146,

	TEXTREF = 147,

	INDIRECT = 148,

	REGISTER = 149,

	CALL = 150,

	ADD_BAR = 151,

	ADD_MENU = 152,

	ADD_COMMAND = 153,

	ENABLE_COMMAND = 154,

	CHECK_COMMAND = 155,

	RENAME_COMMAND = 156,

	SHOW_BAR = 157,

	DELETE_MENU = 158,

	DELETE_COMMAND = 159,

	GET_CHART_ITEM = 160,

	DIALOG_BOX = 161,

	CLEAN = 162,

	MDETERM = 163,

	MINVERSE = 164,

	MMULT = 165,

	FILES = 166,

	IPMT = 167,

	PPMT = 168,

	COUNTA = 169,

	CANCEL_KEY = 170,

	FOR = 171,

	WHILE = 172,

	BREAK = 173,

	NEXT = 174,

	INITIATE = 175,

	REQUEST = 176,

	POKE = 177,

	EXECUTE = 178,

	TERMINATE = 179,

	RESTART = 180,

	HELP = 181,

	GET_BAR = 182,

	PRODUCT = 183,

	FACT = 184,

	GET_CELL = 185,

	GET_WORKSPACE = 186,

	GET_WINDOW = 187,

	GET_DOCUMENT = 188,

	DPRODUCT = 189,

	ISNONTEXT = 190,

	GET_NOTE = 191,

	NOTE = 192,

	STDEVP = 193,

	VARP = 194,

	DSTDEVP = 195,

	DVARP = 196,

	TRUNC = 197,

	ISLOGICAL = 198,

	DCOUNTA = 199,

	DELETE_BAR = 200,

	UNREGISTER = 201,

	/// <summary>
	/// No members have the values 202 or 203, so the sequence jumps from UNREGISTER at 201 to
	/// USDOLLAR at 204.
	/// </summary>
	USDOLLAR = 204,

	FINDB = 205,

	SEARCHB = 206,

	REPLACEB = 207,

	LEFTB = 208,

	RIGHTB = 209,

	MIDB = 210,

	LENB = 211,

	ROUNDUP = 212,

	ROUNDDOWN = 213,

	ASC = 214,

	WIDECHAR = 215,

	RANK = 216,

	/// <summary>
	/// No members have the values 217 or 218.
	/// </summary>
	ADDRESS = 219,

	DAYS360 = 220,

	TODAY = 221,

	VDB = 222,

	ELSE = 223,

	ELSE_IF = 224,

	END_IF = 225,

	FOR_CELL = 226,

	MEDIAN = 227,

	SUMPRODUCT = 228,

	SINH = 229,

	COSH = 230,

	TANH = 231,

	ASINH = 232,

	ACOSH = 233,

	ATANH = 234,

	DGET = 235,

	CREATE_OBJECT = 236,

	VOLATILE = 237,

	LAST_ERROR = 238,

	CUSTOM_UNDO = 239,

	CUSTOM_REPEAT = 240,

	FORMULA_CONVERT = 241,

	GET_LINK_INFO = 242,

	TEXT_BOX = 243,

	INFO = 244,

	GROUP = 245,

	GET_OBJECT = 246,

	DB = 247,

	PAUSE = 248,

	/// <summary>
	/// No members have the values 249 or 250, so the sequence jumps from PAUSE at 248 to RESUME at
	/// 251.
	/// </summary>
	RESUME = 251,

	FREQUENCY = 252,

	ADD_TOOLBAR = 253,

	DELETE_TOOLBAR = 254,

	USER_DEFINED = 255,

	RESET_TOOLBAR = 256,

	EVALUATE = 257,

	GET_TOOLBAR = 258,

	GET_TOOL = 259,

	SPELLING_CHECK = 260,

	ERROR_TYPE = 261,

	APP_TITLE = 262,

	WINDOW_TITLE = 263,

	SAVE_TOOLBAR = 264,

	ENABLE_TOOL = 265,

	PRESS_TOOL = 266,

	REGISTER_ID = 267,

	GET_WORKBOOK = 268,

	AVEDEV = 269,

	BETADIST = 270,

	GAMMALN = 271,

	BETAINV = 272,

	BINOMDIST = 273,

	CHIDIST = 274,

	CHIINV = 275,

	COMBIN = 276,

	CONFIDENCE = 277,

	CRITBINOM = 278,

	EVEN = 279,

	EXPONDIST = 280,

	FDIST = 281,

	FINV = 282,

	FISHER = 283,

	FISHERINV = 284,

	FLOOR = 285,

	GAMMADIST = 286,

	GAMMAINV = 287,

	CEILING = 288,

	HYPGEOMDIST = 289,

	LOGNORMDIST = 290,

	LOGINV = 291,

	NEGBINOMDIST = 292,

	NORMDIST = 293,

	NORMSDIST = 294,

	NORMINV = 295,

	NORMSINV = 296,

	STANDARDIZE = 297,

	ODD = 298,

	PERMUT = 299,

	POISSON = 300,

	TDIST = 301,

	WEIBULL = 302,

	SUMXMY2 = 303,

	SUMX2MY2 = 304,

	SUMX2PY2 = 305,

	CHITEST = 306,

	CORREL = 307,

	COVAR = 308,

	FORECAST = 309,

	FTEST = 310,

	INTERCEPT = 311,

	PEARSON = 312,

	RSQ = 313,

	STEYX = 314,

	SLOPE = 315,

	TTEST = 316,

	PROB = 317,

	DEVSQ = 318,

	GEOMEAN = 319,

	HARMEAN = 320,

	SUMSQ = 321,

	KURT = 322,

	SKEW = 323,

	ZTEST = 324,

	LARGE = 325,

	SMALL = 326,

	QUARTILE = 327,

	PERCENTILE = 328,

	PERCENTRANK = 329,

	MODE = 330,

	TRIMMEAN = 331,

	TINV = 332,

	/// <summary>
	/// No member has the value 333.
	/// </summary>
	MOVIE_COMMAND = 334,

	GET_MOVIE = 335,

	CONCATENATE = 336,

	POWER = 337,

	PIVOT_ADD_DATA = 338,

	GET_PIVOT_TABLE = 339,

	GET_PIVOT_FIELD = 340,

	GET_PIVOT_ITEM = 341,

	RADIANS = 342,

	DEGREES = 343,

	SUBTOTAL = 344,

	SUMIF = 345,

	COUNTIF = 346,

	COUNTBLANK = 347,

	SCENARIO_GET = 348,

	OPTIONS_LISTS_GET = 349,

	ISPMT = 350,

	DATEDIF = 351,

	DATESTRING = 352,

	NUMBERSTRING = 353,

	ROMAN = 354,

	OPEN_DIALOG = 355,

	SAVE_DIALOG = 356,

	VIEW_GET = 357,

	GETPIVOTDATA = 358,

	HYPERLINK = 359,

	PHONETIC = 360,

	AVERAGEA = 361,

	MAXA = 362,

	MINA = 363,

	STDEVPA = 364,

	VARPA = 365,

	STDEVA = 366,

	VARA = 367,

	BAHTTEXT = 368,

	THAIDAYOFWEEK = 369,

	THAIDIGIT = 370,

	THAIMONTHOFYEAR = 371,

	THAINUMSOUND = 372,

	THAINUMSTRING = 373,

	THAISTRINGLENGTH = 374,

	ISTHAIDIGIT = 375,

	ROUNDBAHTDOWN = 376,

	ROUNDBAHTUP = 377,

	THAIYEAR = 378,

	RTD = 379,

	CUBEVALUE = 380,

	CUBEMEMBER = 381,

	CUBEMEMBERPROPERTY = 382,

	CUBERANKEDMEMBER = 383,

	/// <summary>
	/// This is an alias sharing 384 with HEX2BIN. Because two names map to one value, ToString or
	/// Enum.GetName on 384 may give either name, and a switch cannot list both as separate cases.
	/// </summary>
	SPECIAL_BASE_ADDINFIRST = 384,

	HEX2BIN = 384,

	HEX2DEC = 385,

	HEX2OCT = 386,

	DEC2BIN = 387,

	DEC2HEX = 388,

	DEC2OCT = 389,

	OCT2BIN = 390,

	OCT2HEX = 391,

	OCT2DEC = 392,

	BIN2DEC = 393,

	BIN2OCT = 394,

	BIN2HEX = 395,

	IMSUB = 396,

	IMDIV = 397,

	IMPOWER = 398,

	IMABS = 399,

	IMSQRT = 400,

	IMLN = 401,

	IMLOG2 = 402,

	IMLOG10 = 403,

	IMSIN = 404,

	IMCOS = 405,

	IMEXP = 406,

	IMARGUMENT = 407,

	IMCONJUGATE = 408,

	IMAGINARY = 409,

	IMREAL = 410,

	COMPLEX = 411,

	IMSUM = 412,

	IMPRODUCT = 413,

	SERIESSUM = 414,

	FACTDOUBLE = 415,

	SQRTPI = 416,

	QUOTIENT = 417,

	DELTA = 418,

	GESTEP = 419,

	ISEVEN = 420,

	ISODD = 421,

	MROUND = 422,

	ERF = 423,

	ERFC = 424,

	BESSELJ = 425,

	BESSELK = 426,

	BESSELY = 427,

	BESSELI = 428,

	XIRR = 429,

	XNPV = 430,

	PRICEMAT = 431,

	YIELDMAT = 432,

	INTRATE = 433,

	RECEIVED = 434,

	DISC = 435,

	PRICEDISC = 436,

	YIELDDISC = 437,

	TBILLEQ = 438,

	TBILLPRICE = 439,

	TBILLYIELD = 440,

	PRICE = 441,

	YIELD = 442,

	DOLLARDE = 443,

	DOLLARFR = 444,

	NOMINAL = 445,

	EFFECT = 446,

	CUMPRINC = 447,

	CUMIPMT = 448,

	EDATE = 449,

	EOMONTH = 450,

	YEARFRAC = 451,

	COUPDAYBS = 452,

	COUPDAYS = 453,

	COUPDAYSNC = 454,

	COUPNCD = 455,

	COUPNUM = 456,

	COUPPCD = 457,

	DURATION = 458,

	MDURATION = 459,

	ODDLPRICE = 460,

	ODDLYIELD = 461,

	ODDFPRICE = 462,

	ODDFYIELD = 463,

	RANDBETWEEN = 464,

	WEEKNUM = 465,

	AMORDEGRC = 466,

	AMORLINC = 467,

	CONVERT = 468,

	ACCRINT = 469,

	ACCRINTM = 470,

	WORKDAY = 471,

	NETWORKDAYS = 472,

	GCD = 473,

	MULTINOMIAL = 474,

	LCM = 475,

	FVSCHEDULE = 476,

	/// <summary>
	/// This alias shares 476 with FVSCHEDULE, which closes the range that starts at
	/// SPECIAL_BASE_ADDINFIRST. A check such as code &gt;= 384 &amp;&amp; code &lt;= 476 covers
	/// HEX2BIN through FVSCHEDULE inclusive, which is 93 values.
	/// </summary>
	SPECIAL_BASE_ADDINLAST = 476,

	CUBEKPIMEMBER = 477,

	CUBESET = 478,

	CUBESETCOUNT = 479,

	IFERROR = 480,

	COUNTIFS = 481,

	SUMIFS = 482,

	AVERAGEIF = 483,

	AVERAGEIFS = 484,

	/// <summary>
	/// This alias shares 485 with DAYS, which opens the block after AVERAGEIFS at 484. Codes 477 to
	/// 484, from CUBEKPIMEMBER through AVERAGEIFS, fall between the add-in range and this base.
	/// </summary>
	SPECIAL_BASE_XLFN = 485,

	DAYS = 485,

	WORKDAY_INTL = 486,

	NETWORKDAYS_INTL = 487,

	AGGREGATE = 488,

	IFNA = 489,

	BITAND = 490,

	BITOR = 491,

	BITXOR = 492,

	BITLSHIFT = 493,

	BITRSHIFT = 494,

	PERCENTILE_INC = 495,

	PERCENTILE_EXC = 496,

	QUARTILE_INC = 497,

	QUARTILE_EXC = 498,

	NORM_DIST = 499,

	NORM_S_DIST = 500,

	NORM_INV = 501,

	NORM_S_INV = 502,

	BETA_DIST = 503,

	BETA_INV = 504,

	BINOM_DIST = 505,

	BINOM_INV = 506,

	CHISQ_DIST = 507,

	CHISQ_DIST_RT = 508,

	CHISQ_INV = 509,

	CHISQ_INV_RT = 510,

	CHISQ_TEST = 511,

	CONFIDENCE_NORM = 512,

	CONFIDENCE_T = 513,

	COVARIANCE_P = 514,

	COVARIANCE_S = 515,

	F_DIST = 516,

	F_DIST_RT = 517,

	F_INV = 518,

	F_INV_RT = 519,

	F_TEST = 520,

	GAMMA_DIST = 521,

	GAMMA_INV = 522,

	HYPGEOM_DIST = 523,

	LOGNORM_DIST = 524,

	LOGNORM_INV = 525,

	MODE_SNGL = 526,

	MODE_MULT = 527,

	NEGBINOM_DIST = 528,

	PERCENTRANK_INC = 529,

	PERCENTRANK_EXC = 530,

	POISSON_DIST = 531,

	RANK_AVG = 532,

	RANK_EQ = 533,

	T_DIST = 534,

	T_DIST_2T = 535,

	T_DIST_RT = 536,

	T_INV = 537,

	T_INV_2T = 538,

	T_TEST = 539,

	VAR_P = 540,

	VAR_S = 541,

	WEIBULL_DIST = 542,

	Z_TEST = 543,

	GAMMALN_PRECISE = 544,

	ISOWEEKNUM = 545,

	FORMULATEXT = 546,

	MAXIFS = 547,

	MINIFS = 548,

	IFS = 549,

	SWITCH = 550,

	CONCAT = 551,

	TEXTJOIN = 552,

	ISFORMULA = 553,

	CEILING_PRECISE = 554,

	CEILING_MATH = 555,

	FORECAST_LINEAR = 556,

	FORECAST_ETS = 557,

	FORECAST_ETS_SEASONALITY = 558,

	FORECAST_ETS_CONFINT = 559,

	FORECAST_ETS_STAT = 560,

	NUMBERVALUE = 561,

	UNICHAR = 562,

	UNICODE = 563,

	STDEV_P = 564,

	STDEV_S = 565,

	FLOOR_MATH = 566,

	SHEET = 567,

	SHEETS = 568,

	SEQUENCE = 569,

	UNIQUE = 570,

	RANDARRAY = 571,

	SORTBY = 572,

	XLOOKUP = 573,

	XMATCH = 574,

	CHOOSEROWS = 575,

	CHOOSECOLS = 576,

	TOROW = 577,

	TOCOL = 578,

	HSTACK = 579,

	VSTACK = 580,

	DROP = 581,

	LAMBDA = 582,

	LET = 583,

	SCAN = 584,

	REDUCE = 585,

	MAP = 586,

	MAKEARRAY = 587,

	EXPAND = 588,

	BYROW = 589,

	BYCOL = 590,

	WRAPROWS = 591,

	WRAPCOLS = 592,

	ENCODEURL = 593,

	TEXTBEFORE = 594,

	TEXTAFTER = 595,

	TEXTSPLIT = 596,

	VALUETOTEXT = 597,

	ARRAYTOTEXT = 598,

	XOR = 599,

	COT = 600,

	COTH = 601,

	PERCENTOF = 602,

	STOCKHISTORY = 603,

	SINGLE = 604,

	ANCHORARRAY = 605,

	ISOMITTED = 606,

	TAKE = 607,

	GROUPBY = 608,

	PIVOTBY = 609,

	REGEXEXTRACT = 610,

	REGEXREPLACE = 611,

	REGEXTEST = 612,

	IMAGE = 613,

	DETECTLANGUAGE = 614,

	FIELDVALUE = 615,

	/// <summary>
	/// Keep this name exactly as written, since code that looks up members by name must match it.
	/// </summary>
	_LONGTEXT = 616,

	/// <summary>
	/// This alias shares 617 with FILTER. It sits right after _LONGTEXT at 616, so a range check
	/// against SPECIAL_BASE_XLFN that stops below this value ends at _LONGTEXT.
	/// </summary>
	SPECIAL_BASE_XLWS = 617,

	FILTER = 617,

	SORT = 618,

	PY = 619,

	/// <summary>
	/// Unlike the other SPECIAL_BASE members, this one is not an alias: no other member has 620. It
	/// is one past PY at 619, so it works as an exclusive upper bound, and the 617 to 619 block
	/// holds three codes.
	/// </summary>
	SPECIAL_BASE_END = 620,

	/// <summary>
	/// The members from here on lie far above SPECIAL_BASE_END. A range check against the special
	/// bases does not include them, and they need their own handling.
	/// </summary>
	RUN = 32785,

	COPY = 32818,

	DEFINE_NAME = 32829,

	SELECT = 32877,

	ALERT = 32886,

	FORMAT_SIZE = 32897,

	WORKBOOK_SELECT = 33059,

	WORKBOOK_HIDE = 33151,

	WORKBOOK_UNHIDE = 33152,

	SHOW_DIALOG = 33163,
}
