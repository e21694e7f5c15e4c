/*
 * Enumerations shared across the library: calling contexts, core types, the PCOTypes list, and
 * file types handed to CheckFile. They also include the user's choice for .DEV files without a
 * .VV2 and the result codes that adapters return as plain ints.
 */
namespace LilliputManager
{
    public enum CallingContext
    {
        Generic = 0,
        Onetool = 1,
        pCOManager = 2,
        SmartKeyProgrammer = 3,
        EasyWinLoad = 4,
    }

    /// <summary>
    /// Passed as a byte wherever a core is expected. BINAdapter probes with Generic and then
    /// LittleEndian, and DEVAdapter validates directly only for LittleEndian.
    /// </summary>
    public enum CoreType
    {
        Generic = 0,
        NewChip = 1,
        LittleEndian = 2,
    }

    /// <summary>
    /// Unknown means the user has not been asked yet. With Mssing, each .DEV without a .VV2 fails
    /// validation as an error; with Reset, it passes with a message.
    /// </summary>
    public enum DevHandleAction
    {
        Unknown = 0,
        Mssing = 1,
        Reset = 2,
    }

    /// <summary>
    /// Sign and range carry meaning: 1 to 4 are success codes, 100 to 103 are informational or
    /// warning codes, and negative values are errors. Only 1, 2, 100 and 101 let
    /// CallLilliputAndVerifyFiles go on to verify a converted file.
    /// </summary>
    public enum DiagnosticCode
    {
        SuccessfulConversion = 1,
        FileExtensionUnknownButCopied = 2,
        SuccessfulValidation = 3,
        SuccessfulVerify = 4,
        FileAlreadyLittleEndian = 100,
        DevResetTo0VV2Missing = 101,
        GenericWarning = 102,
        WarningPossiblePcoCorruption = 103,
        GenericError = -1,
        TypeNotFound = -2,
        CanNotFoundSourceFile = -3,
        CanNotFoundDestinationFile = -4,
        InvalidFileType = -5,
        InvalidSourceFilePath = -6,
        InvalidDestinationFilePath = -7,
        InvalidVV2FilePath = -8,
        InvalidCmdLine = -9,
        InvalidFileExtension = -10,
        ErrReadFile = -11,
        ErrFuncElaborate = -12,
        ErrCrcCompare = -13,
        ErrFilesCompare = -15,
        ErrMainEmpty = -21,
        ErrAtomManage = -22,
        ErrConstBManage = -23,
        ErrConstWManage = -24,
        ErrEventSManage = -25,
        ErrSignNotFound = -31,
        ErrSingleList = -32,
        ErrWrongConnectNum = -33,
        ErrBlbElaborate = -34,
        ErrWrongSign = -35,
        ErrWrongRecordTerminator = -36,
        ErrWrongInitDescriptor = -41,
        ErrGlobalAreaManage = -42,
        ErrStringHeaderConv = -43,
        ErrLangConv = -44,
        ErrMBMResourceNotFound = -52,
        ErrMBMHeaderConv = -53,
        ErrMBMCountersConv = -54,
        ErrMBMLineConv = -55,
        ErrMBMDeviceConv = -56,
        ErrMBMVariableConv = -57,
        ErrMBMCommandConv = -58,
        ErrMBMSequenceConv = -59,
        ErrMBMAreaSizeConv = -60,
        ErrPVTGeneralHeaderConv = -72,
        ErrPVTStringHeaderConv = -73,
        ErrPVTLanguageConv = -74,
        ErrLCTGeneralHeaderConv = -82,
        ErrLCTStringHeaderConv = -83,
        ErrLCTLanguageConv = -84,
        ErrSTEVConv = -85,
        ErrSTFVConv = -86,
        FileCanNotBeConverted = -100,
        UnknownHeaderFile = -101,
        FileTypeAndHeaderNotMatch = -102,
        InvalidFileLength = -103,
        FileCanNotBeSaved = -104,
        ErrorDuringFileCopy = -200,
        LilliputExecutableMissing = -201,
        UnexpectedError = -202,
        WrongFilePath = -205,
        GrpMissing = -206,
        UnzipFileError = -207,
        ZipFileError = -208,
        BIOSFileTypeAndHeaderNotMatch = -209,
        VV2Missing = -210,
    }

    /// <summary>
    /// Severity of a DiagnosticItem; DiagnosticsBag filters on it in GetErrors, GetWarnings and
    /// GetMessages.
    /// </summary>
    public enum DiganosticType
    {
        Message = 0,
        Warning = 1,
        Error = 2,
    }

    public enum EndiannessType
    {
        NotDefined = 0,
        BigEndian = 1,
        LittleEndian = 2,
    }

    /// <summary>
    /// Passed to CheckFile and the base VerifyFile. .GRP files are verified with GRTType, and .BIN
    /// files that fail the BIOS check are verified with BLBType.
    /// </summary>
    public enum FileType
    {
        Generic = 0,
        BIOSType = 2,
        DEVType = 3,
        IUPType = 5,
        BLBType = 6,
        GRTType = 7,
        BLXType = 10,
        PVTType = 11,
        LCTType = 12,
    }

    public enum PCOTypes
    {
        PCO_OEM = 0,
        PCO_OEME = 1,
        PCO1 = 2,
        PCO1E = 3,
        PCO1XS = 4,
        PCO1XSE = 5,
        PCO2 = 6,
        PCO3 = 7,
        PCOC = 8,
        PCOE = 9,
        GENERIC = 10,
        PCOVIRTUALE = 11,
        SUPERNODE = 12,
        uPC = 13,
        CPP = 14,
        PCO5 = 15,
        PCO_COMPACT = 16,
        MULTICONTR = 17,
        PCO5_PLUS = 18,
        PCO_OEM_PLUS = 19,
    }
}
