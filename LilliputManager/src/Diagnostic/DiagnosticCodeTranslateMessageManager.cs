/*
 * Maps diagnostic codes to translation resource keys and returns the translated text for a code.
 * The table is built once, when the class is first used, and each key is the enum member name
 * followed by "Text". TryGetMessage looks a code up and passes its key through
 * TranslateManager.GetString. Codes missing from the table produce no message, and the return
 * value lets callers tell them apart from codes that have text.
 */
using System.Collections.Generic;
using LilliputManager.Translate;

namespace LilliputManager.Diagnostic
{
    public static class DiagnosticCodeTranslateMessageManager
    {
        /// <summary>
        /// Every code that should have a message needs an entry here. The collection initializer
        /// adds entries one at a time through Add, so listing the same code twice throws during
        /// type initialization, which surfaces as a TypeInitializationException on the first call
        /// to TryGetMessage. Keys follow the enum name plus "Text": GrpMissing maps to
        /// "GrpMissingText", and that string is what TranslateManager.GetString receives.
        /// </summary>
        private static readonly Dictionary<DiagnosticCode, string> _messages =
            new Dictionary<DiagnosticCode, string>
                {
                    { DiagnosticCode.SuccessfulConversion, "SuccessfulConversionText" },
                    { DiagnosticCode.FileExtensionUnknownButCopied, "FileExtensionUnknownButCopiedText" },
                    { DiagnosticCode.SuccessfulValidation, "SuccessfulValidationText" },
                    { DiagnosticCode.SuccessfulVerify, "SuccessfulVerifyText" },
                    { DiagnosticCode.FileAlreadyLittleEndian, "FileAlreadyLittleEndianText" },
                    { DiagnosticCode.DevResetTo0VV2Missing, "DevResetTo0VV2MissingText" },
                    { DiagnosticCode.GenericWarning, "GenericWarningText" },
                    { DiagnosticCode.WarningPossiblePcoCorruption, "WarningPossiblePcoCorruptionText" },
                    { DiagnosticCode.VV2Missing, "VV2MissingText" },
                    { DiagnosticCode.GenericError, "GenericErrorText" },
                    { DiagnosticCode.TypeNotFound, "TypeNotFoundText" },
                    { DiagnosticCode.CanNotFoundSourceFile, "CanNotFoundSourceFileText" },
                    { DiagnosticCode.CanNotFoundDestinationFile, "CanNotFoundDestinationFileText" },
                    { DiagnosticCode.InvalidFileType, "InvalidFileTypeText" },
                    { DiagnosticCode.InvalidSourceFilePath, "InvalidSourceFilePathText" },
                    { DiagnosticCode.InvalidDestinationFilePath, "InvalidDestinationFilePathText" },
                    { DiagnosticCode.InvalidVV2FilePath, "InvalidVV2FilePathText" },
                    { DiagnosticCode.InvalidCmdLine, "InvalidCmdLineText" },
                    { DiagnosticCode.InvalidFileExtension, "InvalidFileExtensionText" },
                    { DiagnosticCode.ErrReadFile, "ErrReadFileText" },
                    { DiagnosticCode.ErrFuncElaborate, "ErrFuncElaborateText" },
                    { DiagnosticCode.ErrCrcCompare, "ErrCrcCompareText" },
                    { DiagnosticCode.ErrFilesCompare, "ErrFilesCompareText" },
                    { DiagnosticCode.ErrMainEmpty, "ErrMainEmptyText" },
                    { DiagnosticCode.ErrAtomManage, "ErrAtomManageText" },
                    { DiagnosticCode.ErrConstBManage, "ErrConstBManageText" },
                    { DiagnosticCode.ErrConstWManage, "ErrConstWManageText" },
                    { DiagnosticCode.ErrEventSManage, "ErrEventSManageText" },
                    { DiagnosticCode.ErrSignNotFound, "ErrSignNotFoundText" },
                    { DiagnosticCode.ErrSingleList, "ErrSingleListText" },
                    { DiagnosticCode.ErrWrongConnectNum, "ErrWrongConnectNumText" },
                    { DiagnosticCode.ErrBlbElaborate, "ErrBlbElaborateText" },
                    { DiagnosticCode.ErrWrongSign, "ErrWrongSignText" },
                    { DiagnosticCode.ErrWrongRecordTerminator, "ErrWrongRecordTerminatorText" },
                    { DiagnosticCode.ErrWrongInitDescriptor, "ErrWrongInitDescriptorText" },
                    { DiagnosticCode.ErrGlobalAreaManage, "ErrGlobalAreaManageText" },
                    { DiagnosticCode.ErrStringHeaderConv, "ErrStringHeaderConvText" },
                    { DiagnosticCode.ErrLangConv, "ErrLangConvText" },
                    { DiagnosticCode.ErrMBMResourceNotFound, "ErrMBMResourceNotFoundText" },
                    { DiagnosticCode.ErrMBMHeaderConv, "ErrMBMHeaderConvText" },
                    { DiagnosticCode.ErrMBMCountersConv, "ErrMBMCountersConvText" },
                    { DiagnosticCode.ErrMBMLineConv, "ErrMBMLineConvText" },
                    { DiagnosticCode.ErrMBMDeviceConv, "ErrMBMDeviceConvText" },
                    { DiagnosticCode.ErrMBMVariableConv, "ErrMBMVariableConvText" },
                    { DiagnosticCode.ErrMBMCommandConv, "ErrMBMCommandConvText" },
                    { DiagnosticCode.ErrMBMSequenceConv, "ErrMBMSequenceConvText" },
                    { DiagnosticCode.ErrMBMAreaSizeConv, "ErrMBMAreaSizeConvText" },
                    { DiagnosticCode.ErrPVTGeneralHeaderConv, "ErrPVTGeneralHeaderConvText" },
                    { DiagnosticCode.ErrPVTStringHeaderConv, "ErrPVTStringHeaderConvText" },
                    { DiagnosticCode.ErrPVTLanguageConv, "ErrPVTLanguageConvText" },
                    { DiagnosticCode.ErrLCTGeneralHeaderConv, "ErrLCTGeneralHeaderConvText" },
                    { DiagnosticCode.ErrLCTStringHeaderConv, "ErrLCTStringHeaderConvText" },
                    { DiagnosticCode.ErrLCTLanguageConv, "ErrLCTLanguageConvText" },
                    { DiagnosticCode.ErrSTEVConv, "ErrSTEVConvText" },
                    { DiagnosticCode.ErrSTFVConv, "ErrSTFVConvText" },
                    { DiagnosticCode.FileCanNotBeConverted, "FileCanNotBeConvertedText" },
                    { DiagnosticCode.UnknownHeaderFile, "UnknownHeaderFileText" },
                    { DiagnosticCode.FileTypeAndHeaderNotMatch, "FileTypeAndHeaderNotMatchText" },
                    { DiagnosticCode.InvalidFileLength, "InvalidFileLengthText" },
                    { DiagnosticCode.FileCanNotBeSaved, "FileCanNotBeSavedText" },
                    { DiagnosticCode.ErrorDuringFileCopy, "ErrorDuringFileCopyText" },
                    { DiagnosticCode.LilliputExecutableMissing, "LilliputExecutableMissingText" },
                    { DiagnosticCode.UnexpectedError, "UnexpectedErrorText" },
                    { DiagnosticCode.WrongFilePath, "WrongFilePathText" },
                    { DiagnosticCode.GrpMissing, "GrpMissingText" },
                    { DiagnosticCode.UnzipFileError, "UnzipFileErrorText" },
                    { DiagnosticCode.ZipFileError, "ZipFileErrorText" },
                    { DiagnosticCode.BIOSFileTypeAndHeaderNotMatch, "BIOSFileTypeAndHeaderNotMatchText" },
                };

        /// <summary>
        /// Returns false for codes without an entry; otherwise sets format to the translated text
        /// and returns true. For example, DiagnosticCode.ZipFileError first yields the key
        /// "ZipFileErrorText", which is then replaced by its translation.
        /// </summary>
        public static bool TryGetMessage(DiagnosticCode diagnosticCode, out string format)
        {
            // TryGetValue sets format to null when the code is missing, so callers must check the
            // return value before using it.
            if (!_messages.TryGetValue(diagnosticCode, out format))
            {
                return false;
            }

            // The out parameter is reused: it holds the resource key after the lookup and is then
            // overwritten with the translated string. Translation is looked up on every call;
            // nothing is cached here.
            format = TranslateManager.GetString(format);
            return true;
        }
    }
}
