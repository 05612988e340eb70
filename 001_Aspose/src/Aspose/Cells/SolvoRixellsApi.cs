using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Data.Common;
using System.Reflection;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
namespace Aspose.Cells
{
	#region class interface
	/// <summary>
	/// Walks rows and the cells inside them; NextRow and NextCell move on, and the Current members
	/// report the position and the objects reached.
	/// </summary>
	internal interface ICellsDataWrapper
	{
		Aspose.Cells.CellsSs.AbstractRowCollection CurrentRowsData
		{
			get;
		}
		Aspose.Cells.CellsSs.AbstractRow NextRow();
		int CurrentRowPosition			
		{
			get;
		}
		Aspose.Cells.CellsSs.CellData NextCell();
		int CurrentCellPosition
		{
			get;
		}
		Row CurrentRowObject
		{
			get;
		}
		Cell CurrentCellObject
		{
			get;
		}
	}
	internal interface ICellsLicense
	{
		bool IsLicensed();
	}
	internal interface ICellsWriter : System.IDisposable
	{
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		void Save(System.IO.Stream stream);
		void Close();
	}
	internal interface ICharSequenceMatcher
	{
		int Size
		{
			get;
		}
		int Match(System.Char[] cs, int startPos);
	}
	internal interface IFilterAction
	{
		bool OnUnmatchedRow(int rowIndex);
		bool UpdateRows
		{
			get;
		}
		Aspose.Cells.Collections.SortedIntList UnmatchedRowsBuffer
		{
			get;
		}
	}
	[System.Reflection.Obfuscation(Feature = "virtualization", Exclude = false)]
	internal interface ILicenseCore
	{
		int SetLicenseCore(System.IO.Stream stream);
	}
	/// <summary>
	/// Members count from 0 in declared order, NoControl being 0 and Hangul 10, so inserting a
	/// member shifts every later value.
	/// </summary>
	internal enum IMEModeType
	{
		NoControl,
		On,
		Off,
		Disable,
		Hiragana,
		Katakana,
		HalfKatakana,
		FullAlpha,
		Alpha,
		FullHangul,
		Hangul
	}
	internal interface IStylePool
	{
		Style GetRefStyle(int xfIndex);
		Style GetNamedStyle(string name);
		int FindNamedStyle(string name);
		int GetBuiltInStyle(int builtInId);
		void SetRefStyle(int xfIndex, Style style);
		int FindXFIndex(Style style);
		int FindXFIndex(Style style, CopyOptions options);
		bool IsBuiltIn
		{
			get;
		}
		int CeilingXF
		{
			get;
		}
		int FindNamedStyleWithoutReplace(Style style, bool clone, CopyOptions options);
	}
	///<summary>
	///xml source entity data used for xml mapping.
	///</summary>
	internal interface IXmlSourceForXmlMap
	{
		///<summary>
		///get Name attribute value in top node of XML data.
		///</summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		string GetOriginName();
		///<summary>
		///register a XML Schema/XSD which named by param id.
		///</summary>
		///<returns>the context of a XML Schema/XSD file which named by param id</returns>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		string GetSchema(String id);
		///<summary>
		///return true if XML Data need to be validated by XSD.
		///</summary>
		bool IsXsd
		{
			get;
		}
	}
	/// <summary>
	/// Adds a save hook on top of IStringPool, so an implementer must supply the whole pool
	/// contract as well as OnCellSave.
	/// </summary>
	internal interface LightStringPool : Aspose.Cells.CellsSs.IStringPool
	{
		void OnCellSave(Aspose.Cells.RichTextGather value);
	}
	internal interface Runnable
	{
		void Run();
	}
	#endregion
	#region class normal
	/// <summary>
	/// Evaluation is 0, so an unset LicenseState field reads as Evaluation.
	/// </summary>
	internal enum LicenseState
	{
		Evaluation,
		Licensed
	}
	#endregion

	#region class enum 
	/// <summary>
	/// None is 0 and Header1 to Header6 take 1 to 6, so each header value equals its heading level.
	/// </summary>
	public enum MarkdownElementType
	{
		/// <summary>
		/// Editing area has not element set and is waiting for you to input.
		/// </summary>
		None,
		/// <summary>
		/// H1 Title
		/// </summary>
		Header1,
		/// <summary>
		/// H2 Title
		/// </summary>
		Header2,
		/// <summary>
		/// H3 Title
		/// </summary>
		Header3,
		/// <summary>
		/// H4 Title
		/// </summary>
		Header4,
		/// <summary>
		/// H5 Title
		/// </summary>
		Header5,
		/// <summary>
		/// H6 Title
		/// </summary>
		Header6

	}
	internal enum MsExcelVersion
	{
		Excel2007,
		Excel2010
	}
	internal enum NameType
	{
		BuiltIn,
		Macro,
		Name
	}
	internal enum NodeType
	{
		Array,
		Operand,
		Operator,
		Function,
		AddInFunction,
		NameFunction,
		Unary
	}
	/// <summary>
	/// Number pattern types.
	/// </summary>
	internal enum NumberPatternType
	{
		/// <summary>
		/// Number pattern type for general formats.
		/// </summary>
		General,
		/// <summary>
		/// Number pattern type for formats that displays text.
		/// </summary>
		Text,
		/// <summary>
		/// Number pattern type for formats that displays number.
		/// </summary>
		Number,
		/// <summary>
		/// Number pattern type for formats that displays datetime.
		/// </summary>
		DateTime,
		/// <summary>
		/// Number pattern type for formats that displays fraction.
		/// </summary>
		Fraction,
		/// <summary>
		/// Number pattern type for formats that displays scientific.
		/// </summary>
		Scientific,
		/// <summary>
		/// Number pattern type for conditional formats. These formats may displayed as  general and text format types.
		/// </summary>
		Conditional,
		/// <summary>
		/// No format type.
		/// </summary>
		None
	}
	/// <summary>
	/// Number format of an ODS style.
	/// </summary>
	internal struct ODSNumberFormat
	{
		/// <summary>
		/// Number format indentifier.
		/// </summary>
		internal int Number;
		/// <summary>
		/// Custom fromat string for number format.
		/// </summary>
		internal string Custom;
	}
	internal enum ObjectDisplayType
	{
		All,
		None,
		Placeholder
	}
	/// <summary>
	/// Represents the final operation issued our  when  pasting the values
	/// </summary>
	internal enum PasteSpecialOperation
	{
		/// <summary>
		/// Value to paste is added to value being over written.
		/// </summary>
		Add,
		/// <summary>
		/// Value to paste is divided with value being over written
		/// </summary>
		Div,
		/// <summary>
		/// Value to paste is multiplied with value being over written
		/// </summary>
		Mul,
		/// <summary>
		/// No operation. Value to paste is over written.
		/// </summary>
		None,
		/// <summary>
		/// Value to paste is subtracted with value being over written
		/// </summary>
		Sub
	}
	/// <summary>
	/// NoControl is declared last and so is 3; a zeroed PhoneticAlignmentType is Center.
	/// </summary>
	internal enum PhoneticAlignmentType
	{
		Center,
		Distributed,
		Left,
		NoControl
	}
	/// <summary>
	/// None is 3, not 0, so a zeroed PhoneticType is FullWidthKatakana.
	/// </summary>
	internal enum PhoneticType
	{
		FullWidthKatakana,
		HalfWidthKatakana,
		Hiragana,
		None
	}
	internal enum SearchType
	{
		CaseInSensative,
		Contains,
		Exact,
		StartsWith,
		EndsWith
	}
	/// <summary>
	/// Specifies the smart marker's type.
	/// </summary>
	internal enum SmartGroupType
	{
		/// <summary>
		/// Normal smart marker.
		/// </summary>
		Normal = 0,
		/// <summary>
		/// Repeat smart marker.
		/// </summary>
		Repeat = 1,
		/// <summary>
		/// Merge smart marker. 
		/// </summary>
		Merge = 2,
		/// <summary>
		/// NewLine smart marker.
		/// </summary>
		NewLine = 3,
	}
	/// <summary>
	/// Specifies the smart marker's marker type.
	/// </summary>
	internal enum SmartMarkerType
	{
		/// <summary>
		/// Data source marker.
		/// </summary>
		DataSource = 0,
		/// <summary>
		/// Dynamic formula marker.
		/// </summary>
		DynamicFormula = 1,
		/// <summary>
		/// Repeated formula marker.
		/// </summary>
		RepeatedFormula = 2,
		/// <summary>
		/// Unknown marker.
		/// </summary>
		Unknown = 3
	}
	/// <summary>
	/// Auto is declared last and is 2; RemoveMost is 0 and the default.
	/// </summary>
	internal enum StyleCleanupStrategy
	{
		RemoveMost,
		RemoveLeast,
		Auto
	}
	/// <summary>
	/// With no access modifier this namespace-level enum is internal.
	/// </summary>
	enum SupbookType
	{
		External,
		Internal,
		AddIn,
		DDELink,
		OLELink,
		Same
	}
	/// <summary>
	/// Tree is 0, so it is what an unset field of this public enum holds.
	/// </summary>
	public enum TableFormulaCalculationStrategy
	{
		/// <summary>
		/// Build dependency tree and calculate cells in order.
		/// </summary>
		Tree,
		/// <summary>
		/// Calculate cells one by one.
		/// </summary>
		Directly,
		/// <summary>
		/// Calculate cells one by one, if available, use the cells which has been calculated to update the result of formulas directly.
		/// </summary>
		Combined
	}
	/// <summary>
	/// None is 0 and Both is 3; the trailing comma after Both adds no member.
	/// </summary>
	internal enum UpdateHyperlinkCellType
	{
		/// <summary>
		/// Don't update hyperlink cell
		/// </summary>
		None,
		/// <summary>
		/// Hyperlink cell's value will be updated like other normal cell.
		/// </summary>
		Value,
		/// <summary>
		/// Hyperlink cell's value will be updated and hyperlink cell's font attribute will be updated.
		/// </summary>
		Style,
		/// <summary>
		///  Hyperlink cell's value will be updated and hyperlink cell's font attribute will be updated, too.
		/// </summary>
		Both,
	}
	/// <summary>
	/// NoVenture is 0, so an unset field reads as NoVenture rather than Evaluation; in
	/// LicenseState, Evaluation is the 0 value instead.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "virtualization", Exclude = false)]
	internal enum VentureLicenseState
	{
		NoVenture,
		Evaluation,
		Licensed
	}
	/// <summary>
	/// Width view mode.
	/// </summary>
	internal enum WidthViewMode
	{
		Normal,
		Original,
		View
	}
	/// <summary>
	/// Reserved members hold their slots so the named ones keep fixed values, for example ForeColor
	/// 4, TextColor 13 and Indent 15.
	/// </summary>
	internal enum XFExtensionType
	{
		RGBForeColor,
		RGBBackColor,
		Reserved1,
		Reserved2,
		ForeColor,
		BackColor,
		GradientTint,
		BorderColorTop,
		BorderColorBottom,
		BorderColorLeft,
		BorderColorRight,
		BorderColorDiag,
		Reserved3,
		TextColor,
		FontScheme,
		Indent
	}
	/// <summary>
	/// Numbering starts at 1, so XsAnyType is 45 and 0 names no member; a zeroed XmlDataType
	/// matches none of them.
	/// </summary>
	internal enum XmlDataType
	{
		/// <summary>
		/// Represents a sequence of characters such as abcdefg. The length of the string can be constrained
		/// </summary>
		XsString = 1,
		XsNormalizedString,
		XsToken,
		XsByte,
		XsUnsignedByte,
		XsBase64Binary,
		XsHexBinary,
		XsInteger,
		XsPositiveInteger,
		XsNegativeInteger,
		XsNonPositiveInteger,
		XsNonNegativeInteger,
		XsInt,
		XsUnsignedInt,
		XsLong,
		XsUnsignedLong,
		XsShort,
		XsUnsignedShort,
		XsDecimal,
		XsFloat,
		XsDouble,
		XsBoolean,
		XsTime,
		XsDateTime,
		XsDuration,
		XsDate,
		XsGMonth,
		XsGYear,
		XsGYearMonth,
		XsGDay,
		XsGMonthDay,
		XsName,
		XsQName,
		XsNCName,
		XsAnyURI,
		XsLanguage,
		XsID,
		XsIDREF,
		XsIDREFS,
		XsENTITY,
		XsENTITIES,
		XsNOTATION,
		XsNMTOKEN,
		XsNMTOKENS,
		XsAnyType
	}
	#endregion

}
