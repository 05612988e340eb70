/*
 * Turns a function token inside a binary formula buffer into an IFormulaItem by looking up an
 * integer key in a table that the constructor fills once per instance. CreateFunc reads a 32-bit
 * key at offset + 1 and CreateOptArgs reads one at offset + 5. Both hand the key, the unchanged
 * buffer and the original offset to CreateExpressionItem. That method finds the FunctionCreator
 * stored under the key, which names one of this instance's own Create methods, and invokes it with
 * the buffer and offset. Each Create method either builds a function object with no arguments or
 * passes the buffer and offset to that object's constructor, and an unknown key yields null rather
 * than an exception.
 */
using System;
using System.Collections;

namespace Aspose.Diagram
{
	/// <summary>
	/// Holds one key table per instance, so every FunctionsFactory pays the cost of building 191
	/// entries when it is constructed. The table's FunctionCreator entries point back at this same
	/// instance, so the table and the instance belong together.
	/// </summary>
	class FunctionsFactory
	{
		#region Fields
    /// <summary>
    /// functions list
    /// </summary>
    private Hashtable m_Hashtable = new Hashtable();
		#endregion

		#region Constructor
    /// <summary>
    /// constructor function
    /// </summary>
		public FunctionsFactory()
		{
            // Each entry maps an integer key to a one-element FunctionCreator array that names a
            // Create method of this instance by its string name, so each string here must match a
            // method name below exactly. Hashtable.Add throws ArgumentException on a repeated key,
            // so a duplicate anywhere in this list would make construction fail. The order of the
            // Add calls has no effect on lookup. The keys are int literals and are stored boxed as
            // Int32, which is why the int key read by CreateFunc or CreateOptArgs finds them.
            this.Functions.Add(1073741839, new FunctionCreator[] {  new FunctionCreator(this, "CreateABS") });
			this.Functions.Add(1073741912, new FunctionCreator[] {  new FunctionCreator(this, "CreateACOS") });
			this.Functions.Add(1073741853, new FunctionCreator[] {  new FunctionCreator(this, "CreateAND") });
			this.Functions.Add(1073741917, new FunctionCreator[] {  new FunctionCreator(this, "CreateANG360") });
			this.Functions.Add(1073741988, new FunctionCreator[] {  new FunctionCreator(this, "CreateANGLETOLOC") });
			this.Functions.Add(1073741989, new FunctionCreator[] {  new FunctionCreator(this, "CreateANGLETOPAR") });
			this.Functions.Add(1073741913, new FunctionCreator[] {  new FunctionCreator(this, "CreateASIN") });
			this.Functions.Add(1073741842, new FunctionCreator[] {  new FunctionCreator(this, "CreateATAN2") });
			this.Functions.Add(1073741914, new FunctionCreator[] {  new FunctionCreator(this, "CreateATAN") });
			this.Functions.Add(1073741856, new FunctionCreator[] {  new FunctionCreator(this, "CreateBITAND") });
			this.Functions.Add(1073741859, new FunctionCreator[] {  new FunctionCreator(this, "CreateBITNOT") });
			this.Functions.Add(1073741857, new FunctionCreator[] {  new FunctionCreator(this, "CreateBITOR") });
			this.Functions.Add(1073741858, new FunctionCreator[] {  new FunctionCreator(this, "CreateBITXOR") });
			this.Functions.Add(1073742006, new FunctionCreator[] {  new FunctionCreator(this, "CreateBKGPAGENAME") });
			this.Functions.Add(1073742037, new FunctionCreator[] {  new FunctionCreator(this, "CreateBLOB") });
			this.Functions.Add(1073741959, new FunctionCreator[] {  new FunctionCreator(this, "CreateBLUE") });
			this.Functions.Add(1073742035, new FunctionCreator[] {  new FunctionCreator(this, "CreateBOUND") });
			this.Functions.Add(1073741979, new FunctionCreator[] {  new FunctionCreator(this, "CreateCALLTHIS") });
			this.Functions.Add(1073742004, new FunctionCreator[] {  new FunctionCreator(this, "CreateCATEGORY") });
			this.Functions.Add(1073741919, new FunctionCreator[] {  new FunctionCreator(this, "CreateCEILING") });
			this.Functions.Add(1073741949, new FunctionCreator[] {  new FunctionCreator(this, "CreateCHAR") });
			this.Functions.Add(1073742003, new FunctionCreator[] {  new FunctionCreator(this, "CreateCOMPANY") });
			this.Functions.Add(1073741861, new FunctionCreator[] {  new FunctionCreator(this, "CreateCOSH") });
			this.Functions.Add(1073741860, new FunctionCreator[] {  new FunctionCreator(this, "CreateCOS") });
			this.Functions.Add(1073741995, new FunctionCreator[] {  new FunctionCreator(this, "CreateCREATOR") });
			this.Functions.Add(1073741975, new FunctionCreator[] {  new FunctionCreator(this, "CreateCY") });
			this.Functions.Add(1073742009, new FunctionCreator[] {  new FunctionCreator(this, "CreateDATA1") });
			this.Functions.Add(1073742010, new FunctionCreator[] {  new FunctionCreator(this, "CreateDATA2") });
			this.Functions.Add(1073742011, new FunctionCreator[] {  new FunctionCreator(this, "CreateDATA3") });
			this.Functions.Add(1073741966, new FunctionCreator[] {  new FunctionCreator(this, "CreateDATETIME") });
			this.Functions.Add(1073741964, new FunctionCreator[] {  new FunctionCreator(this, "CreateDATEVALUE") });
			this.Functions.Add(1073741882, new FunctionCreator[] {  new FunctionCreator(this, "CreateDATE") });
			this.Functions.Add(1073741974, new FunctionCreator[] {  new FunctionCreator(this, "CreateDAYOFYEAR") });
			this.Functions.Add(1073741972, new FunctionCreator[] {  new FunctionCreator(this, "CreateDAY") });
			this.Functions.Add(1073742022, new FunctionCreator[] {  new FunctionCreator(this, "CreateDECIMALSEP") });
			this.Functions.Add(1073741899, new FunctionCreator[] {  new FunctionCreator(this, "CreateDEFAULTEVENT") });
			this.Functions.Add(1073741845, new FunctionCreator[] {  new FunctionCreator(this, "CreateDEG") });
			this.Functions.Add(1073741946, new FunctionCreator[] {  new FunctionCreator(this, "CreateDEPENDSON") });
			this.Functions.Add(1073741996, new FunctionCreator[] {  new FunctionCreator(this, "CreateDESCRIPTION") });
			this.Functions.Add(1073741997, new FunctionCreator[] {  new FunctionCreator(this, "CreateDIRECTORY") });
			this.Functions.Add(1073741990, new FunctionCreator[] {  new FunctionCreator(this, "CreateDOCCREATION") });
			this.Functions.Add(1073741992, new FunctionCreator[] {  new FunctionCreator(this, "CreateDOCLASTEDIT") });
			this.Functions.Add(1073741991, new FunctionCreator[] {  new FunctionCreator(this, "CreateDOCLASTPRINT") });
			this.Functions.Add(1073741993, new FunctionCreator[] {  new FunctionCreator(this, "CreateDOCLASTSAVE") });
			this.Functions.Add(1073741954, new FunctionCreator[] {  new FunctionCreator(this, "CreateDOCMD") });
			this.Functions.Add(1073741903, new FunctionCreator[] {  new FunctionCreator(this, "CreateDOOLEVERB") });
			this.Functions.Add(1073741879, new FunctionCreator[] {  new FunctionCreator(this, "CreateEVALTEXT") });
			this.Functions.Add(1073742018, new FunctionCreator[] {  new FunctionCreator(this, "CreateFIELDPICTURE") });
			this.Functions.Add(1073741998, new FunctionCreator[] {  new FunctionCreator(this, "CreateFILENAME") });
			this.Functions.Add(1073742026, new FunctionCreator[] {  new FunctionCreator(this, "CreateFIND") });
			this.Functions.Add(1073741918, new FunctionCreator[] {  new FunctionCreator(this, "CreateFLOOR") });
			this.Functions.Add(1073742056, new FunctionCreator[] {  new FunctionCreator(this, "CreateFONTTOID") });
			this.Functions.Add(1073741978, new FunctionCreator[] {  new FunctionCreator(this, "CreateFORMATEX") });
			this.Functions.Add(1073741948, new FunctionCreator[] {  new FunctionCreator(this, "CreateFORMAT") });
			this.Functions.Add(1073742024, new FunctionCreator[] {  new FunctionCreator(this, "CreateFORMULAEXISTS") });
			this.Functions.Add(1073741904, new FunctionCreator[] {  new FunctionCreator(this, "CreateGOTOPAGE") });
			this.Functions.Add(1073741920, new FunctionCreator[] {  new FunctionCreator(this, "CreateGRAVITY") });
			this.Functions.Add(1073741958, new FunctionCreator[] {  new FunctionCreator(this, "CreateGREEN") });
			this.Functions.Add(1073741889, new FunctionCreator[] {  new FunctionCreator(this, "CreateGUARD") });
			this.Functions.Add(1073741906, new FunctionCreator[] {  new FunctionCreator(this, "CreateHELP") });
			this.Functions.Add(1073741967, new FunctionCreator[] {  new FunctionCreator(this, "CreateHOUR") });
			this.Functions.Add(1073741956, new FunctionCreator[] {  new FunctionCreator(this, "CreateHSL") });
			this.Functions.Add(1073741960, new FunctionCreator[] {  new FunctionCreator(this, "CreateHUE") });
			this.Functions.Add(1073742005, new FunctionCreator[] {  new FunctionCreator(this, "CreateHYPERLINKBASE") });
			this.Functions.Add(1073741980, new FunctionCreator[] {  new FunctionCreator(this, "CreateHYPERLINK") });
			// The CreateID method registered here chooses between two result types by testing a
			// byte in the buffer, unlike most entries, whose result type is fixed.
			this.Functions.Add(1073742013, new FunctionCreator[] {  new FunctionCreator(this, "CreateID") });
			this.Functions.Add(1073741846, new FunctionCreator[] {  new FunctionCreator(this, "CreateIF") });
			this.Functions.Add(1073741952, new FunctionCreator[] {  new FunctionCreator(this, "CreateINDEX") });
			this.Functions.Add(1073741981, new FunctionCreator[] {  new FunctionCreator(this, "CreateINTERSECTX") });
			this.Functions.Add(1073741982, new FunctionCreator[] {  new FunctionCreator(this, "CreateINTERSECTY") });
			this.Functions.Add(1073741916, new FunctionCreator[] {  new FunctionCreator(this, "CreateINTUP") });
			this.Functions.Add(1073741885, new FunctionCreator[] {  new FunctionCreator(this, "CreateINT") });
			this.Functions.Add(1073741909, new FunctionCreator[] {  new FunctionCreator(this, "CreateISERRNA") });
			this.Functions.Add(1073741907, new FunctionCreator[] {  new FunctionCreator(this, "CreateISERROR") });
			this.Functions.Add(1073741910, new FunctionCreator[] {  new FunctionCreator(this, "CreateISERRVALUE") });
			this.Functions.Add(1073741908, new FunctionCreator[] {  new FunctionCreator(this, "CreateISERR") });
			this.Functions.Add(1073741999, new FunctionCreator[] {  new FunctionCreator(this, "CreateKEYWORDS") });
			this.Functions.Add(1073742027, new FunctionCreator[] {  new FunctionCreator(this, "CreateLEFT") });
			this.Functions.Add(1073742028, new FunctionCreator[] {  new FunctionCreator(this, "CreateLEN") });
			this.Functions.Add(1073742012, new FunctionCreator[] {  new FunctionCreator(this, "CreateLISTSEP") });
			this.Functions.Add(1073741866, new FunctionCreator[] {  new FunctionCreator(this, "CreateLN") });
			this.Functions.Add(1073742025, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOCALFORMULAEXISTS") });
			this.Functions.Add(1073741986, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOCTOLOC") });
			this.Functions.Add(1073741987, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOCTOPAR") });
			this.Functions.Add(1073741838, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOC") });
			this.Functions.Add(1073741867, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOG10") });
			this.Functions.Add(1073741951, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOOKUP") });
			this.Functions.Add(1073741977, new FunctionCreator[] {  new FunctionCreator(this, "CreateLOWER") });
			this.Functions.Add(1073741962, new FunctionCreator[] {  new FunctionCreator(this, "CreateLUM") });
			this.Functions.Add(1073741890, new FunctionCreator[] {  new FunctionCreator(this, "CreateMAGNITUDE") });
			this.Functions.Add(1073742002, new FunctionCreator[] {  new FunctionCreator(this, "CreateMANAGER") });
			this.Functions.Add(1073742017, new FunctionCreator[] {  new FunctionCreator(this, "CreateMASTERNAME") });
			this.Functions.Add(1073741833, new FunctionCreator[] {  new FunctionCreator(this, "CreateMAX") });
			this.Functions.Add(1073742029, new FunctionCreator[] {  new FunctionCreator(this, "CreateMID") });
			this.Functions.Add(1073741968, new FunctionCreator[] {  new FunctionCreator(this, "CreateMINUTE") });
			this.Functions.Add(1073741834, new FunctionCreator[] {  new FunctionCreator(this, "CreateMIN") });
			// MODULUS and the _MOD entry further down are registered under different keys and name
			// different methods, which build different function classes.
			this.Functions.Add(1073741922, new FunctionCreator[] {  new FunctionCreator(this, "CreateMODULUS") });
			this.Functions.Add(1073741971, new FunctionCreator[] {  new FunctionCreator(this, "CreateMONTH") });
			this.Functions.Add(1073742016, new FunctionCreator[] {  new FunctionCreator(this, "CreateNAME") });
			this.Functions.Add(1073741898, new FunctionCreator[] {  new FunctionCreator(this, "CreateNA") });
			this.Functions.Add(1073741855, new FunctionCreator[] {  new FunctionCreator(this, "CreateNOT") });
			this.Functions.Add(1073741884, new FunctionCreator[] {  new FunctionCreator(this, "CreateNOW") });
			this.Functions.Add(1073741985, new FunctionCreator[] {  new FunctionCreator(this, "CreateNURBS") });
			this.Functions.Add(1073741947, new FunctionCreator[] {  new FunctionCreator(this, "CreateOPENFILE") });
			this.Functions.Add(1073741901, new FunctionCreator[] {  new FunctionCreator(this, "CreateOPENGROUPWIN") });
			this.Functions.Add(1073741902, new FunctionCreator[] {  new FunctionCreator(this, "CreateOPENSHEETWIN") });
			this.Functions.Add(1073741900, new FunctionCreator[] {  new FunctionCreator(this, "CreateOPENTEXTWIN") });
			this.Functions.Add(1073741854, new FunctionCreator[] {  new FunctionCreator(this, "CreateOR") });
			this.Functions.Add(1073741994, new FunctionCreator[] {  new FunctionCreator(this, "CreatePAGECOUNT") });
			this.Functions.Add(1073742007, new FunctionCreator[] {  new FunctionCreator(this, "CreatePAGENAME") });
			this.Functions.Add(1073742008, new FunctionCreator[] {  new FunctionCreator(this, "CreatePAGENUMBER") });
			this.Functions.Add(1073741875, new FunctionCreator[] {  new FunctionCreator(this, "CreatePAR") });
			this.Functions.Add(1073741843, new FunctionCreator[] {  new FunctionCreator(this, "CreatePI") });
			this.Functions.Add(1073741953, new FunctionCreator[] {  new FunctionCreator(this, "CreatePLAYSOUND") });
			this.Functions.Add(1073741836, new FunctionCreator[] {  new FunctionCreator(this, "CreatePNTX") });
			this.Functions.Add(1073741837, new FunctionCreator[] {  new FunctionCreator(this, "CreatePNTY") });
			this.Functions.Add(1073741835, new FunctionCreator[] {  new FunctionCreator(this, "CreatePNT") });
			this.Functions.Add(1073741983, new FunctionCreator[] {  new FunctionCreator(this, "CreatePOLYLINE") });
			this.Functions.Add(1073741840, new FunctionCreator[] {  new FunctionCreator(this, "CreatePOW") });
			this.Functions.Add(1073742034, new FunctionCreator[] {  new FunctionCreator(this, "CreateQUEUEMARKEREVENT") });
			this.Functions.Add(1073741844, new FunctionCreator[] {  new FunctionCreator(this, "CreateRAD") });
			this.Functions.Add(1073741868, new FunctionCreator[] {  new FunctionCreator(this, "CreateRAND") });
			this.Functions.Add(1073741921, new FunctionCreator[] {  new FunctionCreator(this, "CreateRECTSECT") });
			this.Functions.Add(1073741957, new FunctionCreator[] {  new FunctionCreator(this, "CreateRED") });
			this.Functions.Add(1073741873, new FunctionCreator[] {  new FunctionCreator(this, "CreateREF") });
			this.Functions.Add(1073742030, new FunctionCreator[] {  new FunctionCreator(this, "CreateREPLACE") });
			this.Functions.Add(1073742031, new FunctionCreator[] {  new FunctionCreator(this, "CreateREPT") });
			this.Functions.Add(1073742039, new FunctionCreator[] {  new FunctionCreator(this, "CreateREWIDEN") });
			this.Functions.Add(1073741955, new FunctionCreator[] {  new FunctionCreator(this, "CreateRGB") });
			this.Functions.Add(1073742032, new FunctionCreator[] {  new FunctionCreator(this, "CreateRIGHT") });
			this.Functions.Add(1073741887, new FunctionCreator[] {  new FunctionCreator(this, "CreateROUND") });
			this.Functions.Add(1073741945, new FunctionCreator[] {  new FunctionCreator(this, "CreateRUNADDONWARGS") });
			this.Functions.Add(1073741905, new FunctionCreator[] {  new FunctionCreator(this, "CreateRUNADDON") });
			this.Functions.Add(1073742023, new FunctionCreator[] {  new FunctionCreator(this, "CreateRUNMACRO") });
			this.Functions.Add(1073741961, new FunctionCreator[] {  new FunctionCreator(this, "CreateSAT") });
			this.Functions.Add(1073741969, new FunctionCreator[] {  new FunctionCreator(this, "CreateSECOND") });
			this.Functions.Add(1073742042, new FunctionCreator[] {  new FunctionCreator(this, "CreateSETATREFEVAL") });
			this.Functions.Add(1073742041, new FunctionCreator[] {  new FunctionCreator(this, "CreateSETATREFEXPR") });
			this.Functions.Add(1073742040, new FunctionCreator[] {  new FunctionCreator(this, "CreateSETATREF") });
			this.Functions.Add(1073741950, new FunctionCreator[] {  new FunctionCreator(this, "CreateSETF") });
			this.Functions.Add(1073742045, new FunctionCreator[] {  new FunctionCreator(this, "CreateSHADE") });
			this.Functions.Add(1073742021, new FunctionCreator[] {  new FunctionCreator(this, "CreateSHAPETEXT") });
			this.Functions.Add(1073741915, new FunctionCreator[] {  new FunctionCreator(this, "CreateSIGN") });
			this.Functions.Add(1073741863, new FunctionCreator[] {  new FunctionCreator(this, "CreateSINH") });
			this.Functions.Add(1073741862, new FunctionCreator[] {  new FunctionCreator(this, "CreateSIN") });
			this.Functions.Add(1073741841, new FunctionCreator[] {  new FunctionCreator(this, "CreateSQRT") });
			this.Functions.Add(1073742020, new FunctionCreator[] {  new FunctionCreator(this, "CreateSTRSAMEEX") });
			this.Functions.Add(1073742019, new FunctionCreator[] {  new FunctionCreator(this, "CreateSTRSAME") });
			this.Functions.Add(1073742000, new FunctionCreator[] {  new FunctionCreator(this, "CreateSUBJECT") });
			this.Functions.Add(1073742036, new FunctionCreator[] {  new FunctionCreator(this, "CreateSUBSTITUTE") });
			this.Functions.Add(1073741832, new FunctionCreator[] {  new FunctionCreator(this, "CreateSUM") });
			this.Functions.Add(1073741865, new FunctionCreator[] {  new FunctionCreator(this, "CreateTANH") });
			this.Functions.Add(1073741864, new FunctionCreator[] {  new FunctionCreator(this, "CreateTAN") });
			this.Functions.Add(1073741870, new FunctionCreator[] {  new FunctionCreator(this, "CreateTEXTHEIGHT") });
			this.Functions.Add(1073741869, new FunctionCreator[] {  new FunctionCreator(this, "CreateTEXTWIDTH") });
			this.Functions.Add(1073741965, new FunctionCreator[] {  new FunctionCreator(this, "CreateTIMEVALUE") });
			this.Functions.Add(1073741883, new FunctionCreator[] {  new FunctionCreator(this, "CreateTIME") });
			this.Functions.Add(1073742044, new FunctionCreator[] {  new FunctionCreator(this, "CreateTINT") });
			this.Functions.Add(1073742001, new FunctionCreator[] {  new FunctionCreator(this, "CreateTITLE") });
			this.Functions.Add(1073742033, new FunctionCreator[] {  new FunctionCreator(this, "CreateTRIM") });
			this.Functions.Add(1073741888, new FunctionCreator[] {  new FunctionCreator(this, "CreateTRUNC") });
			this.Functions.Add(1073742015, new FunctionCreator[] {  new FunctionCreator(this, "CreateTYPEDESC") });
			this.Functions.Add(1073742014, new FunctionCreator[] {  new FunctionCreator(this, "CreateTYPE") });
			this.Functions.Add(1073742038, new FunctionCreator[] {  new FunctionCreator(this, "CreateUNICHAR") });
			this.Functions.Add(1073741976, new FunctionCreator[] {  new FunctionCreator(this, "CreateUPPER") });
			this.Functions.Add(1073741924, new FunctionCreator[] {  new FunctionCreator(this, "CreateUSERUI") });
			this.Functions.Add(1073741963, new FunctionCreator[] {  new FunctionCreator(this, "CreateUSE") });
			this.Functions.Add(1073741973, new FunctionCreator[] {  new FunctionCreator(this, "CreateWEEKDAY") });
			this.Functions.Add(1073741970, new FunctionCreator[] {  new FunctionCreator(this, "CreateYEAR") });
			// From here down the method names have an underscore after Create; they are resolved
			// by the same exact-string match as the entries above.
			this.Functions.Add(1073741939, new FunctionCreator[] {  new FunctionCreator(this, "Create_XFTRIGGER") });
			this.Functions.Add(1073741936, new FunctionCreator[] {  new FunctionCreator(this, "Create_WALKGLUE") });
			this.Functions.Add(1073741886, new FunctionCreator[] {  new FunctionCreator(this, "Create_MOD") });
			this.Functions.Add(1073741874, new FunctionCreator[] {  new FunctionCreator(this, "Create_MARKER") });
			this.Functions.Add(1073741876, new FunctionCreator[] {  new FunctionCreator(this, "Create_ELLIPSE_THETA") });
			this.Functions.Add(1073741877, new FunctionCreator[] {  new FunctionCreator(this, "Create_ELLIPSE_ECC") });
			this.Functions.Add(1073741934, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_BEGTYP") });
			this.Functions.Add(1073741935, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_ENDTYP") });
			this.Functions.Add(1073741944, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_GEOTYP") });
			// The UCON entries are not stored in key order; the order makes no difference because
			// the Hashtable looks each key up directly.
			this.Functions.Add(1073741933, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_SIMPLE") });
			this.Functions.Add(1073741929, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_X1") });
			this.Functions.Add(1073741931, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_Y1") });
			this.Functions.Add(1073741925, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_C1") });
			this.Functions.Add(1073741927, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_D1") });
			this.Functions.Add(1073741930, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_X2") });
			this.Functions.Add(1073741932, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_Y2") });
			this.Functions.Add(1073741926, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_C2") });
			this.Functions.Add(1073741928, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_D2") });
			this.Functions.Add(1073741942, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_X3") });
			this.Functions.Add(1073741943, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_Y3") });
			this.Functions.Add(1073741940, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_C3") });
			this.Functions.Add(1073741941, new FunctionCreator[] {  new FunctionCreator(this, "Create_UCON_D3") });
		}
		#endregion

		#region Properties

        /// <summary>
        /// Exposes the live table rather than a copy, so code that adds or removes an entry through
        /// this property changes which keys CreateExpressionItem resolves for this instance. Keys
        /// are boxed Int32 and values are FunctionCreator arrays. A key added under another numeric
        /// type, such as a long 5 instead of an int 5, would not match a lookup made with an int.
        /// </summary>
        public Hashtable Functions
        {
            get { return m_Hashtable; }
        }
		#endregion
		#region Methods

        /// <summary>
        /// createOptArgs
        /// </summary>
        public IFormulaItem CreateOptArgs(byte[] content, int offset)
        {
            // In this record layout the key sits five bytes past offset, so the buffer must hold
            // bytes offset + 5 through offset + 8 for the read. With offset 20, for example, the
            // key comes from bytes 25 to 28.
            Int32 key = BinaryUtil.ReadInt32(content, (offset + 5));
            // Passes the record's start offset, not the key's position, so the chosen creator sees
            // the offset the caller gave. With offset 20 the creator gets 20, not 25.
            return this.CreateExpressionItem(key, content, offset);
        }

        /// <summary>
        /// createFunc
        /// </summary>
        public IFormulaItem CreateFunc(byte[] content, int offset)
        {
            // Here the key starts one byte after offset, so the buffer must hold bytes offset + 1
            // through offset + 4. With offset 10, for example, the key is read from bytes 11 to
            // 14, and if it equals 1073741839 the table yields the creator that names CreateABS.
            Int32 key = BinaryUtil.ReadInt32(content, offset + 1);
            // Hands off the same way CreateOptArgs does: the original offset travels on, and a key
            // missing from the table comes back as null, which callers must check before they use
            // the item.
            return CreateExpressionItem(key, content, offset);
        }

        /// <summary>
        /// createExpressionItem
        /// </summary>
        [ConversionHint(true)]
        private IFormulaItem CreateExpressionItem(int key, byte[] content, int offset)
        {
            // Shared dispatcher for CreateFunc and CreateOptArgs. It returns null for an
            // unregistered key. Otherwise it runs the one creator stored under the key and returns
            // whatever that Create method built, so a creator that returned null would also give
            // null here.
            Object[] prameter;
            FunctionCreator[] creators;

            Object[] obj;
            IFormulaItem result = null;

            // The key is checked first because indexing a Hashtable with a missing key yields
            // null, and creators[0] below would then fail on a null array.
            if (true == Functions.ContainsKey(key))
            {
                // The stored array is cast back from object. Only element 0 is used below, so an
                // entry's effective creator is its first element.
                creators = (FunctionCreator[])Functions[key];
                try
                {
                    // The argument array must match a Create method's parameter list: the byte[]
                    // first, then the int. Every Create method in this class takes (byte[]
                    // content, int offset), which is what lets any of them be registered in the
                    // table.
                    prameter = new Object[] { content, offset };
                    obj = prameter;
                    // GetTarget supplies the object to call on and GetMethod the method to run,
                    // and the two-element object array fills its two parameters. The cast requires
                    // the invoked method to return an IFormulaItem, and every Create method here
                    // declares that return type.
                    result = (IFormulaItem)creators[0].GetMethod().Invoke(creators[0].GetTarget(), obj);
                }
                catch (Exception exp)
                {
                    // A failure inside the creator or the invocation is passed on to the caller of
                    // CreateFunc or CreateOptArgs; nothing is swallowed here.
                    throw exp;
                }
            }
            else
            {
                // An unregistered key is not treated as an error here; returning null leaves the
                // decision to the caller.
                return null;
            }
            return result;
        }

        /// <summary>
        /// Function objects built with no arguments, like this one, take nothing from the buffer.
        /// Content and offset are accepted only so that the two-argument invoke in
        /// CreateExpressionItem can call this method.
        /// </summary>
        public IFormulaItem CreateABS(byte[] content, int offset)
        {
            return new AbsFunction();
        }
        public IFormulaItem CreateACOS(byte[] content, int offset)
        {
            return new AcosFunction();
        }
        /// <summary>
        /// Gives AndFunction the whole buffer and the record's start offset, the same offset
        /// CreateFunc or CreateOptArgs received. Any reading of operands is left to that
        /// constructor.
        /// </summary>
        public IFormulaItem CreateAND(byte[] content, int offset)
        {
            return new AndFunction(content, offset);
        }
        /// <summary>
        /// Builds its object without looking at the buffer, so two calls with different offsets
        /// give equivalent fresh objects.
        /// </summary>
        public IFormulaItem CreateANG360(byte[] content, int offset)
        {
            return new Ang360Function();
        }
        public IFormulaItem CreateANGLETOLOC(byte[] content, int offset)
        {
            return new AngleToLocFunction();
        }
        public IFormulaItem CreateANGLETOPAR(byte[] content, int offset)
        {
            return new AngleToParFunction();
        }
        public IFormulaItem CreateASIN(byte[] content, int offset)
        {
            return new AsinFunction();
        }
        public IFormulaItem CreateATAN2(byte[] content, int offset)
        {
            return new Atan2Function();
        }
        public IFormulaItem CreateATAN(byte[] content, int offset)
        {
            return new AtanFunction();
        }
        /// <summary>
        /// The four bitwise creators (AND, NOT, OR, XOR) build their objects without arguments;
        /// none of them reads anything from content.
        /// </summary>
        public IFormulaItem CreateBITAND(byte[] content, int offset)
        {
            return new BitAndFunction();
        }
        public IFormulaItem CreateBITNOT(byte[] content, int offset)
        {
            return new BitNotFunction();
        }
        public IFormulaItem CreateBITOR(byte[] content, int offset)
        {
            return new BitOrFunction();
        }
        public IFormulaItem CreateBITXOR(byte[] content, int offset)
        {
            return new BitXorFunction();
        }
        /// <summary>
        /// Passes content and offset on, so the object can find its data relative to the start of
        /// the function record rather than to the key.
        /// </summary>
        public IFormulaItem CreateBKGPAGENAME(byte[] content, int offset)
        {
            return new BkgPageNameFunction(content, offset);
        }
        /// <summary>
        /// Builds a fresh object on every call; no instance is cached or shared between formula
        /// items.
        /// </summary>
        public IFormulaItem CreateBLOB(byte[] content, int offset)
        {
            return new BlobFunction();
        }
        public IFormulaItem CreateBLUE(byte[] content, int offset)
        {
            return new BlueFunction();
        }
        /// <summary>
        /// One of the creators whose object is constructed from the buffer. The offset it passes is
        /// the record start, not the position the key was read from.
        /// </summary>
        public IFormulaItem CreateBOUND(byte[] content, int offset)
        {
            return new BoundFunction(content, offset);
        }
        /// <summary>
        /// Hands on the buffer and offset unchanged. If they do not suit that constructor, the
        /// resulting exception propagates out of CreateExpressionItem to the caller.
        /// </summary>
        public IFormulaItem CreateCALLTHIS(byte[] content, int offset)
        {
            return new CallThisFunction(content, offset);
        }
        public IFormulaItem CreateCATEGORY(byte[] content, int offset)
        {
            return new CategoryFunction();
        }
        /// <summary>
        /// CEILING is built from the buffer, while INT and INTUP further down are built without
        /// arguments, so the three take different constructor paths.
        /// </summary>
        public IFormulaItem CreateCEILING(byte[] content, int offset)
        {
            return new CeilingFunction(content, offset);
        }
        public IFormulaItem CreateCHAR(byte[] content, int offset)
        {
            return new CharFunction();
        }
        public IFormulaItem CreateCOMPANY(byte[] content, int offset)
        {
            return new CompanyFunction();
        }
        public IFormulaItem CreateCOSH(byte[] content, int offset)
        {
            return new CoshFunction();
        }
        public IFormulaItem CreateCOS(byte[] content, int offset)
        {
            return new CosFunction();
        }
        public IFormulaItem CreateCREATOR(byte[] content, int offset)
        {
            return new CreatorFunction();
        }
        /// <summary>
        /// Passes the buffer and start offset on to CyFunction; this method adds no checks of its
        /// own.
        /// </summary>
        public IFormulaItem CreateCY(byte[] content, int offset)
        {
            return new CyFunction(content, offset);
        }
        /// <summary>
        /// DATA1, DATA2 and DATA3 share this shape: each gives its object content and the record's
        /// start offset.
        /// </summary>
        public IFormulaItem CreateDATA1(byte[] content, int offset)
        {
            return new Data1Function(content, offset);
        }
        public IFormulaItem CreateDATA2(byte[] content, int offset)
        {
            return new Data2Function(content, offset);
        }
        public IFormulaItem CreateDATA3(byte[] content, int offset)
        {
            return new Data3Function(content, offset);
        }
        /// <summary>
        /// DATETIME and DATEVALUE are built from the buffer, whereas DATE below takes no arguments.
        /// </summary>
        public IFormulaItem CreateDATETIME(byte[] content, int offset)
        {
            return new DateTimeFunction(content, offset);
        }
        public IFormulaItem CreateDATEVALUE(byte[] content, int offset)
        {
            return new DateValueFunction(content, offset);
        }
        /// <summary>
        /// Ignores its parameters; the object is built the same way whatever the buffer holds.
        /// </summary>
        public IFormulaItem CreateDATE(byte[] content, int offset)
        {
            return new DateFunction();
        }
        /// <summary>
        /// DAYOFYEAR, like DAY below, hands its object the buffer and start offset.
        /// </summary>
        public IFormulaItem CreateDAYOFYEAR(byte[] content, int offset)
        {
            return new DayOfYearFunction(content, offset);
        }
        public IFormulaItem CreateDAY(byte[] content, int offset)
        {
            return new DayFunction(content, offset);
        }
        public IFormulaItem CreateDECIMALSEP(byte[] content, int offset)
        {
            return new DecimalSepFunction();
        }
        public IFormulaItem CreateDEFAULTEVENT(byte[] content, int offset)
        {
            return new DefaultEventFunction();
        }
        /// <summary>
        /// Builds its object with no arguments, just as the RAD creator further down does.
        /// </summary>
        public IFormulaItem CreateDEG(byte[] content, int offset)
        {
            return new DegFunction();
        }
        /// <summary>
        /// Gives DependsOnFunction the buffer and start offset, so it can locate its own data
        /// relative to that offset.
        /// </summary>
        public IFormulaItem CreateDEPENDSON(byte[] content, int offset)
        {
            return new DependsOnFunction(content, offset);
        }
        public IFormulaItem CreateDESCRIPTION(byte[] content, int offset)
        {
            return new DescriptionFunction();
        }
        public IFormulaItem CreateDIRECTORY(byte[] content, int offset)
        {
            return new DirectoryFunction();
        }
        public IFormulaItem CreateDOCCREATION(byte[] content, int offset)
        {
            return new DocCreationFunction();
        }
        public IFormulaItem CreateDOCLASTEDIT(byte[] content, int offset)
        {
            return new DocLastEditFunction();
        }
        public IFormulaItem CreateDOCLASTPRINT(byte[] content, int offset)
        {
            return new DocLastPrintFunction();
        }
        public IFormulaItem CreateDOCLASTSAVE(byte[] content, int offset)
        {
            return new DocLastSaveFunction();
        }
        /// <summary>
        /// Creators for command-style tokens, such as this one, DOOLEVERB and GOTOPAGE, read
        /// nothing from the buffer and build their objects with no arguments.
        /// </summary>
        public IFormulaItem CreateDOCMD(byte[] content, int offset)
        {
            return new DoCmdFunction();
        }
        public IFormulaItem CreateDOOLEVERB(byte[] content, int offset)
        {
            return new DoOleVerbFunction();
        }
        public IFormulaItem CreateEVALTEXT(byte[] content, int offset)
        {
            return new EvalTextFunction();
        }
        public IFormulaItem CreateFIELDPICTURE(byte[] content, int offset)
        {
            return new FieldPictureFunction();
        }
        public IFormulaItem CreateFILENAME(byte[] content, int offset)
        {
            return new FileNameFunction();
        }
        /// <summary>
        /// FIND's object is built from the buffer, while LEN, LOWER and UPPER below are built
        /// without arguments.
        /// </summary>
        public IFormulaItem CreateFIND(byte[] content, int offset)
        {
            return new FindFunction(content, offset);
        }
        /// <summary>
        /// Passes content and offset on, just as CEILING does; the offset is the start of the
        /// function record.
        /// </summary>
        public IFormulaItem CreateFLOOR(byte[] content, int offset)
        {
            return new FloorFunction(content, offset);
        }
        public IFormulaItem CreateFONTTOID(byte[] content, int offset)
        {
            return new FontToIdFunction();
        }
        /// <summary>
        /// FORMATEX is constructed from the buffer, while FORMAT below is built without arguments,
        /// so the two variants differ in how their objects start out.
        /// </summary>
        public IFormulaItem CreateFORMATEX(byte[] content, int offset)
        {
            return new FormatExFunction(content, offset);
        }
        /// <summary>
        /// Accepts content and offset only to fit the shared signature; the object is built without
        /// them.
        /// </summary>
        public IFormulaItem CreateFORMAT(byte[] content, int offset)
        {
            return new FormatFunction();
        }
        public IFormulaItem CreateFORMULAEXISTS(byte[] content, int offset)
        {
            return new FormulaExistsFunction();
        }
        public IFormulaItem CreateGOTOPAGE(byte[] content, int offset)
        {
            return new GotoPageFunction();
        }
        /// <summary>
        /// Hands on the buffer and start offset; any bounds checking is left to GravityFunction's
        /// constructor.
        /// </summary>
        public IFormulaItem CreateGRAVITY(byte[] content, int offset)
        {
            return new GravityFunction(content, offset);
        }
        public IFormulaItem CreateGREEN(byte[] content, int offset)
        {
            return new GreenFunction();
        }
        public IFormulaItem CreateGUARD(byte[] content, int offset)
        {
            return new GuardFunction();
        }
        public IFormulaItem CreateHELP(byte[] content, int offset)
        {
            return new HelpFunction();
        }
        /// <summary>
        /// HOUR, MINUTE, SECOND, DAY, MONTH and YEAR all construct their objects from the buffer
        /// and start offset.
        /// </summary>
        public IFormulaItem CreateHOUR(byte[] content, int offset)
        {
            return new HourFunction(content, offset);
        }
        public IFormulaItem CreateHSL(byte[] content, int offset)
        {
            return new HslFunction();
        }
        public IFormulaItem CreateHUE(byte[] content, int offset)
        {
            return new HueFunction();
        }
        public IFormulaItem CreateHYPERLINKBASE(byte[] content, int offset)
        {
            return new HyperlinkBaseFunction();
        }
        /// <summary>
        /// HYPERLINK is built from the buffer, but HYPERLINKBASE above takes no arguments.
        /// </summary>
        public IFormulaItem CreateHYPERLINK(byte[] content, int offset)
        {
            return new HyperlinkFunction(content, offset);
        }
        /// <summary>
        /// The only creator that inspects content itself: it reads the byte at offset, so offset
        /// must lie inside the buffer even before any object is built.
        /// </summary>
        public IFormulaItem CreateID(byte[] content, int offset)
        {
            // When that byte equals either of the two tested values, the result is
            // IdReferenceFunction, built from the buffer and offset. For instance a byte of 123
            // takes this branch, while a byte of 5 falls through to IdFunction.
            if (content[offset] == 123 || content[offset] == 129)
            {
                return new IdReferenceFunction(content, offset);
            }
            else
            {
                // Any other byte value yields an IdFunction built without arguments, so no further
                // bytes are read.
                return new IdFunction();
            }
        }
        /// <summary>
        /// Built without arguments; this method reads nothing from content.
        /// </summary>
        public IFormulaItem CreateIF(byte[] content, int offset)
        {
            return new IfFunction();
        }
        /// <summary>
        /// INDEX's object is built from the buffer, as LOOKUP's is below.
        /// </summary>
        public IFormulaItem CreateINDEX(byte[] content, int offset)
        {
            return new IndexFunction(content, offset);
        }
        public IFormulaItem CreateINTERSECTX(byte[] content, int offset)
        {
            return new IntersectXFunction();
        }
        public IFormulaItem CreateINTERSECTY(byte[] content, int offset)
        {
            return new IntersectYFunction();
        }
        public IFormulaItem CreateINTUP(byte[] content, int offset)
        {
            return new IntUpFunction();
        }
        public IFormulaItem CreateINT(byte[] content, int offset)
        {
            return new IntFunction();
        }
        public IFormulaItem CreateISERRNA(byte[] content, int offset)
        {
            return new IsErrNaFunction();
        }
        public IFormulaItem CreateISERROR(byte[] content, int offset)
        {
            return new IsErrorFunction();
        }
        public IFormulaItem CreateISERRVALUE(byte[] content, int offset)
        {
            return new IsErrValueFunction();
        }
        public IFormulaItem CreateISERR(byte[] content, int offset)
        {
            return new IsErrFunction();
        }
        public IFormulaItem CreateKEYWORDS(byte[] content, int offset)
        {
            return new KeywordsFunction();
        }
        /// <summary>
        /// LEFT and RIGHT pass the buffer and offset on, while MID below does not.
        /// </summary>
        public IFormulaItem CreateLEFT(byte[] content, int offset)
        {
            return new LeftFunction(content, offset);
        }
        public IFormulaItem CreateLEN(byte[] content, int offset)
        {
            return new LenFunction();
        }
        public IFormulaItem CreateLISTSEP(byte[] content, int offset)
        {
            return new ListSepFunction();
        }
        public IFormulaItem CreateLN(byte[] content, int offset)
        {
            return new LnFunction();
        }
        public IFormulaItem CreateLOCALFORMULAEXISTS(byte[] content, int offset)
        {
            return new LocalFormulaExistsFunction();
        }
        public IFormulaItem CreateLOCTOLOC(byte[] content, int offset)
        {
            return new LocToLocFunction();
        }
        public IFormulaItem CreateLOCTOPAR(byte[] content, int offset)
        {
            return new LocToParFunction();
        }
        public IFormulaItem CreateLOC(byte[] content, int offset)
        {
            return new LocFunction();
        }
        public IFormulaItem CreateLOG10(byte[] content, int offset)
        {
            return new Log10Function();
        }
        /// <summary>
        /// Gives LookupFunction the buffer and the record's start offset.
        /// </summary>
        public IFormulaItem CreateLOOKUP(byte[] content, int offset)
        {
            return new LookupFunction(content, offset);
        }
        public IFormulaItem CreateLOWER(byte[] content, int offset)
        {
            return new LowerFunction();
        }
        public IFormulaItem CreateLUM(byte[] content, int offset)
        {
            return new LumFunction();
        }
        public IFormulaItem CreateMAGNITUDE(byte[] content, int offset)
        {
            return new MagnitudeFunction();
        }
        public IFormulaItem CreateMANAGER(byte[] content, int offset)
        {
            return new ManagerFunction();
        }
        /// <summary>
        /// MASTERNAME is built from the buffer, while the MANAGER creator just above takes no
        /// arguments.
        /// </summary>
        public IFormulaItem CreateMASTERNAME(byte[] content, int offset)
        {
            return new MasterNameFunction(content, offset);
        }
        /// <summary>
        /// MAX, MIN and SUM construct their objects from the buffer and start offset.
        /// </summary>
        public IFormulaItem CreateMAX(byte[] content, int offset)
        {
            return new MaxFunction(content, offset);
        }
        public IFormulaItem CreateMID(byte[] content, int offset)
        {
            return new MidFunction();
        }
        public IFormulaItem CreateMINUTE(byte[] content, int offset)
        {
            return new MinuteFunction(content, offset);
        }
        /// <summary>
        /// MIN takes the buffer; MINUTE, a different key, also takes the buffer, but it builds a
        /// different class.
        /// </summary>
        public IFormulaItem CreateMIN(byte[] content, int offset)
        {
            return new MinFunction(content, offset);
        }
        /// <summary>
        /// Ignores its parameters. The _MOD creator near the end is a separate entry that also
        /// ignores them but builds ModFunction.
        /// </summary>
        public IFormulaItem CreateMODULUS(byte[] content, int offset)
        {
            return new ModulusFunction();
        }
        public IFormulaItem CreateMONTH(byte[] content, int offset)
        {
            return new MonthFunction(content, offset);
        }
        /// <summary>
        /// NAME is constructed from the buffer, and so is PAGENAME below.
        /// </summary>
        public IFormulaItem CreateNAME(byte[] content, int offset)
        {
            return new NameFunction(content, offset);
        }
        public IFormulaItem CreateNA(byte[] content, int offset)
        {
            return new NaFunction();
        }
        public IFormulaItem CreateNOT(byte[] content, int offset)
        {
            return new NotFunction();
        }
        public IFormulaItem CreateNOW(byte[] content, int offset)
        {
            return new NowFunction();
        }
        /// <summary>
        /// Hands NurbsFunction the buffer and start offset, as POLYLINE does below.
        /// </summary>
        public IFormulaItem CreateNURBS(byte[] content, int offset)
        {
            return new NurbsFunction(content, offset);
        }
        public IFormulaItem CreateOPENFILE(byte[] content, int offset)
        {
            return new OpenFileFunction();
        }
        public IFormulaItem CreateOPENGROUPWIN(byte[] content, int offset)
        {
            return new OpenGroupWinFunction();
        }
        public IFormulaItem CreateOPENSHEETWIN(byte[] content, int offset)
        {
            return new OpenSheetWinFunction();
        }
        public IFormulaItem CreateOPENTEXTWIN(byte[] content, int offset)
        {
            return new OpenTextWinFunction();
        }
        /// <summary>
        /// OR, like AND, receives the buffer and offset, while NOT is built without arguments.
        /// </summary>
        public IFormulaItem CreateOR(byte[] content, int offset)
        {
            return new OrFunction(content, offset);
        }
        public IFormulaItem CreatePAGECOUNT(byte[] content, int offset)
        {
            return new PageCountFunction();
        }
        /// <summary>
        /// PAGENAME uses the buffer, while PAGENUMBER and PAGECOUNT take no arguments.
        /// </summary>
        public IFormulaItem CreatePAGENAME(byte[] content, int offset)
        {
            return new PageNameFunction(content, offset);
        }
        public IFormulaItem CreatePAGENUMBER(byte[] content, int offset)
        {
            return new PageNumberFunction();
        }
        public IFormulaItem CreatePAR(byte[] content, int offset)
        {
            return new ParFunction();
        }
        public IFormulaItem CreatePI(byte[] content, int offset)
        {
            return new PiFunction();
        }
        /// <summary>
        /// PLAYSOUND is built from the buffer and start offset.
        /// </summary>
        public IFormulaItem CreatePLAYSOUND(byte[] content, int offset)
        {
            return new PlaySoundFunction(content, offset);
        }
        /// <summary>
        /// PNTX, PNTY and PNT build their objects without arguments.
        /// </summary>
        public IFormulaItem CreatePNTX(byte[] content, int offset)
        {
            return new PntXFunction();
        }
        public IFormulaItem CreatePNTY(byte[] content, int offset)
        {
            return new PntYFunction();
        }
        public IFormulaItem CreatePNT(byte[] content, int offset)
        {
            return new PntFunction();
        }
        /// <summary>
        /// Passes content and offset on to PolylineFunction unchanged.
        /// </summary>
        public IFormulaItem CreatePOLYLINE(byte[] content, int offset)
        {
            return new PolylineFunction(content, offset);
        }
        public IFormulaItem CreatePOW(byte[] content, int offset)
        {
            return new PowFunction();
        }
        public IFormulaItem CreateQUEUEMARKEREVENT(byte[] content, int offset)
        {
            return new QueueMarkerEventFunction();
        }
        public IFormulaItem CreateRAD(byte[] content, int offset)
        {
            return new RadFunction();
        }
        public IFormulaItem CreateRAND(byte[] content, int offset)
        {
            return new RandFunction();
        }
        public IFormulaItem CreateRECTSECT(byte[] content, int offset)
        {
            return new RectSectFunction();
        }
        public IFormulaItem CreateRED(byte[] content, int offset)
        {
            return new RedFunction();
        }
        /// <summary>
        /// Built without arguments, so the object gets nothing from the buffer.
        /// </summary>
        public IFormulaItem CreateREF(byte[] content, int offset)
        {
            return new RefFunction();
        }
        public IFormulaItem CreateREPLACE(byte[] content, int offset)
        {
            return new ReplaceFunction();
        }
        public IFormulaItem CreateREPT(byte[] content, int offset)
        {
            return new ReptFunction();
        }
        public IFormulaItem CreateREWIDEN(byte[] content, int offset)
        {
            return new ReWidenFunction();
        }
        public IFormulaItem CreateRGB(byte[] content, int offset)
        {
            return new RgbFunction();
        }
        /// <summary>
        /// RIGHT's object is built from the buffer, matching LEFT.
        /// </summary>
        public IFormulaItem CreateRIGHT(byte[] content, int offset)
        {
            return new RightFunction(content, offset);
        }
        public IFormulaItem CreateROUND(byte[] content, int offset)
        {
            return new RoundFunction();
        }
        public IFormulaItem CreateRUNADDONWARGS(byte[] content, int offset)
        {
            return new RunAddonWArgsFunction();
        }
        public IFormulaItem CreateRUNADDON(byte[] content, int offset)
        {
            return new RunAddonFunction();
        }
        /// <summary>
        /// RUNMACRO is constructed from the buffer, while RUNADDON and RUNADDONWARGS above are not.
        /// </summary>
        public IFormulaItem CreateRUNMACRO(byte[] content, int offset)
        {
            return new RunMacroFunction(content, offset);
        }
        public IFormulaItem CreateSAT(byte[] content, int offset)
        {
            return new SatFunction();
        }
        public IFormulaItem CreateSECOND(byte[] content, int offset)
        {
            return new SecondFunction(content, offset);
        }
        /// <summary>
        /// SETATREFEVAL takes no arguments, whereas SETATREFEXPR and SETATREF below are built from
        /// the buffer.
        /// </summary>
        public IFormulaItem CreateSETATREFEVAL(byte[] content, int offset)
        {
            return new SetAtRefEvalFunction();
        }
        /// <summary>
        /// Hands the buffer and start offset to SetAtRefExprFunction.
        /// </summary>
        public IFormulaItem CreateSETATREFEXPR(byte[] content, int offset)
        {
            return new SetAtRefExprFunction(content, offset);
        }
        /// <summary>
        /// Gives SetAtRefFunction the same buffer and start offset.
        /// </summary>
        public IFormulaItem CreateSETATREF(byte[] content, int offset)
        {
            return new SetAtRefFunction(content, offset);
        }
        public IFormulaItem CreateSETF(byte[] content, int offset)
        {
            return new SetFFunction();
        }
        public IFormulaItem CreateSHADE(byte[] content, int offset)
        {
            return new ShadeFunction();
        }
        /// <summary>
        /// SHAPETEXT's object is built from the buffer.
        /// </summary>
        public IFormulaItem CreateSHAPETEXT(byte[] content, int offset)
        {
            return new ShapeTextFunction(content, offset);
        }
        /// <summary>
        /// SIGN is built from the buffer, unlike the trigonometric creators around it.
        /// </summary>
        public IFormulaItem CreateSIGN(byte[] content, int offset)
        {
            return new SignFunction(content, offset);
        }
        public IFormulaItem CreateSINH(byte[] content, int offset)
        {
            return new SinhFunction();
        }
        public IFormulaItem CreateSIN(byte[] content, int offset)
        {
            return new SinFunction();
        }
        public IFormulaItem CreateSQRT(byte[] content, int offset)
        {
            return new SqrtFunction();
        }
        public IFormulaItem CreateSTRSAMEEX(byte[] content, int offset)
        {
            return new StrSameExFunction();
        }
        /// <summary>
        /// STRSAME takes the buffer, while STRSAMEEX above is built without arguments.
        /// </summary>
        public IFormulaItem CreateSTRSAME(byte[] content, int offset)
        {
            return new StrSameFunction(content, offset);
        }
        public IFormulaItem CreateSUBJECT(byte[] content, int offset)
        {
            return new SubjectFunction();
        }
        /// <summary>
        /// SUBSTITUTE's object receives the buffer and start offset.
        /// </summary>
        public IFormulaItem CreateSUBSTITUTE(byte[] content, int offset)
        {
            return new SubstituteFunction(content, offset);
        }
        /// <summary>
        /// Hands SumFunction the buffer and start offset, as MAX and MIN do.
        /// </summary>
        public IFormulaItem CreateSUM(byte[] content, int offset)
        {
            return new SumFunction(content, offset);
        }
        public IFormulaItem CreateTANH(byte[] content, int offset)
        {
            return new TanhFunction();
        }
        public IFormulaItem CreateTAN(byte[] content, int offset)
        {
            return new TanFunction();
        }
        public IFormulaItem CreateTEXTHEIGHT(byte[] content, int offset)
        {
            return new TextHeightFunction();
        }
        /// <summary>
        /// TEXTWIDTH takes the buffer, while TEXTHEIGHT above takes no arguments.
        /// </summary>
        public IFormulaItem CreateTEXTWIDTH(byte[] content, int offset)
        {
            return new TextWidthFunction(content, offset);
        }
        /// <summary>
        /// TIMEVALUE is constructed from the buffer, while TIME below is not.
        /// </summary>
        public IFormulaItem CreateTIMEVALUE(byte[] content, int offset)
        {
            return new TimeValueFunction(content, offset);
        }
        public IFormulaItem CreateTIME(byte[] content, int offset)
        {
            return new TimeFunction();
        }
        public IFormulaItem CreateTINT(byte[] content, int offset)
        {
            return new TintFunction();
        }
        public IFormulaItem CreateTITLE(byte[] content, int offset)
        {
            return new TitleFunction();
        }
        public IFormulaItem CreateTRIM(byte[] content, int offset)
        {
            return new TrimFunction();
        }
        public IFormulaItem CreateTRUNC(byte[] content, int offset)
        {
            return new TruncFunction();
        }
        /// <summary>
        /// TYPEDESC and TYPE both build their objects from the buffer and start offset.
        /// </summary>
        public IFormulaItem CreateTYPEDESC(byte[] content, int offset)
        {
            return new TypeDescFunction(content, offset);
        }
        /// <summary>
        /// Passes content and offset on to TypeFunction unchanged.
        /// </summary>
        public IFormulaItem CreateTYPE(byte[] content, int offset)
        {
            return new TypeFunction(content, offset);
        }
        public IFormulaItem CreateUNICHAR(byte[] content, int offset)
        {
            return new UniCharFunction();
        }
        public IFormulaItem CreateUPPER(byte[] content, int offset)
        {
            return new UpperFunction();
        }
        public IFormulaItem CreateUSERUI(byte[] content, int offset)
        {
            return new UserUiFunction();
        }
        /// <summary>
        /// USE is built from the buffer, while USERUI above takes no arguments.
        /// </summary>
        public IFormulaItem CreateUSE(byte[] content, int offset)
        {
            return new UseFunction(content, offset);
        }
        /// <summary>
        /// WEEKDAY follows the other date-part creators and passes the buffer and offset on.
        /// </summary>
        public IFormulaItem CreateWEEKDAY(byte[] content, int offset)
        {
            return new WeekdayFunction(content, offset);
        }
        /// <summary>
        /// The last creator built from the buffer; every creator after it takes no arguments.
        /// </summary>
        public IFormulaItem CreateYEAR(byte[] content, int offset)
        {
            return new YearFunction(content, offset);
        }
        /// <summary>
        /// The underscore-named creators from here to the end build their objects without reading
        /// content.
        /// </summary>
        public IFormulaItem Create_XFTRIGGER(byte[] content, int offset)
        {
            return new XfTriggerFunction();
        }
        public IFormulaItem Create_WALKGLUE(byte[] content, int offset)
        {
            return new WalkGlueFunction();
        }
        /// <summary>
        /// Registered under its own key, separate from MODULUS, and builds ModFunction with no
        /// arguments.
        /// </summary>
        public IFormulaItem Create_MOD(byte[] content, int offset)
        {
            return new ModFunction();
        }
        public IFormulaItem Create_MARKER(byte[] content, int offset)
        {
            return new MarkerFunction();
        }
        /// <summary>
        /// Both ellipse creators ignore their parameters and build fresh objects.
        /// </summary>
        public IFormulaItem Create_ELLIPSE_THETA(byte[] content, int offset)
        {
            return new EllipseThetaFunction();
        }
        public IFormulaItem Create_ELLIPSE_ECC(byte[] content, int offset)
        {
            return new EllipseEccFunction();
        }
        /// <summary>
        /// The UCON creators below all build their objects without arguments; the key alone picks
        /// the class.
        /// </summary>
        public IFormulaItem Create_UCON_BEGTYP(byte[] content, int offset)
        {
            return new UconBegTypFunction();
        }
        public IFormulaItem Create_UCON_ENDTYP(byte[] content, int offset)
        {
            return new UconEndTypFunction();
        }
        public IFormulaItem Create_UCON_GEOTYP(byte[] content, int offset)
        {
            return new UconGeoTypFunction();
        }
        public IFormulaItem Create_UCON_SIMPLE(byte[] content, int offset)
        {
            return new UconSimpleFunction();
        }
        /// <summary>
        /// Numbered variants such as X1, Y1, C1 and D1 each have their own key and their own class.
        /// </summary>
        public IFormulaItem Create_UCON_X1(byte[] content, int offset)
        {
            return new UconX1Function();
        }
        public IFormulaItem Create_UCON_Y1(byte[] content, int offset)
        {
            return new UconY1Function();
        }
        public IFormulaItem Create_UCON_C1(byte[] content, int offset)
        {
            return new UconC1Function();
        }
        public IFormulaItem Create_UCON_D1(byte[] content, int offset)
        {
            return new UconD1Function();
        }
        public IFormulaItem Create_UCON_X2(byte[] content, int offset)
        {
            return new UconX2Function();
        }
        public IFormulaItem Create_UCON_Y2(byte[] content, int offset)
        {
            return new UconY2Function();
        }
        public IFormulaItem Create_UCON_C2(byte[] content, int offset)
        {
            return new UconC2Function();
        }
        public IFormulaItem Create_UCON_D2(byte[] content, int offset)
        {
            return new UconD2Function();
        }
        public IFormulaItem Create_UCON_X3(byte[] content, int offset)
        {
            return new UconX3Function();
        }
        public IFormulaItem Create_UCON_Y3(byte[] content, int offset)
        {
            return new UconY3Function();
        }
        public IFormulaItem Create_UCON_C3(byte[] content, int offset)
        {
            return new UconC3Function();
        }
        /// <summary>
        /// The final entry matches the last Add in the constructor; any new creator needs both a
        /// method here and a matching Add there.
        /// </summary>
        public IFormulaItem Create_UCON_D3(byte[] content, int offset)
        {
            return new UconD3Function();
        }
		#endregion
	}
}
