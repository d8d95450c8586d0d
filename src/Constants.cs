/*
 * Groups the application's shared text as compile-time constants: message box texts and captions,
 * XML node and attribute names, default and help file names, and delay-related labels. Being
 * const, each value is copied into the calling code when that code is compiled, so changing one
 * means rebuilding the code that uses it.
 */
namespace EasyDLConfig {
  class Constants {
     public const string ERR_CLEAR = "Are you sure you want to clear the selected configuration?";
     public const string ERR_COMPONENTS_MISSING = "Unable to load. Re-installing the application may resolve the problem.";
     public const string IDS_NODE_PROGRAMCONFIG = "ProgConfig";
     public const string IDS_FIELD_ATTRIBUTE = "value";
     public const string SELECTED_FIELDS = "SelectedFields";
     public const string IDS_FIELD = "Field";
     public const string ERR_INVALID_FILE = "Unable to load the file because it is either not a supported file type or the file has been corrupted.";
     public const string IDS_NODE_NAME = "name";
     public const string STATUS_LOAD = "Loaded ";
     public const string IDS_FORMAT = "Format";
     /// <summary>
     /// Caption for the message boxes in FrmPrint and Program; ShowEZCErr is the one dialog in
     /// FrmPrint that uses its own caption instead.
     /// </summary>
     public const string APP_TITLE = "EasyDL Configuration Utility";
     public const string MSG_ON_EXIT = "Do you want to save the current configuration?";
     public const string ERR_INVALID_FORMAT = "Unable to save file in the specified format.";
     public const string IDS_SAVE_FILE_NAME = "EasyDL_Config.xml";
     /// <summary>
     /// Shown by FrmPrint when printing or print preview throws; the exception text itself is not
     /// shown.
     /// </summary>
     public const string ERR_PREVFAIL = "Unable to perform the operation";
     /// <summary>
     /// FrmPrint swaps IDS_UTILITY for this word in its default file name to suggest a save name,
     /// so a name like Config_Utility.html becomes Config_Barcode.html.
     /// </summary>
     public const string IDS_BARCODE_NAME = "Barcode";

     public const string IDS_UTILITY = "Utility";
     public const string DOC_BOOKMARK = "Inserting_Delays";
     public const string ERR_WORDFAIL = "Unable to load EasyDL Configuration Utility Quick Start document. Re-installing the application may help.";
     public const string HELP_DOCUMENT = "EasyDL Configuration Utility Quick Start.doc";
     public const string MSG_ON_REPLACE_SAVE = "Do you want to replace the existing file?";
     public const string IDS_DELAY_SEP_DEF = "-- Select One --";
     public const string IDS_DELAYS = "Delay";
     public const string IDS_DELAY_AMT = "DLYCRX";
     public const string IDS_DELAY_CHAR = "DLY_XX";
     public const string WORD_PROCESSNAME = "WINWORD";
     public const string WORD_APPLICATIONNAME = "Word.Application";
     public const string MSG_DELAYS_VALID = "Delay should be a multiple of 5ms and not greater than 5000ms";
     public const string ERR_FILE_NOT_FOUND = "Unable to locate EasyDL Configuration Utility Quick Start document. Re-installing the application may help.";
  }
}
