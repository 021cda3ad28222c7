/*
 * Holds the first culture's message texts as string constants. Some simply alias constants from
 * Texts or Paths, and others are built from literal pieces joined with Texts.TXT_CR_LF line breaks
 * and placeholder constants.
 */
namespace BriveRa.RES
{
    /// <summary>
    /// Texts of the first culture, named after the form or settings part that shows them.
    /// </summary>
    public static class Resource
    {
        public const string Culture01_frmMain_001 = Texts.MSG_TEXT_ALREADY_RUNNING;
        /// <summary>
        /// A const initializer must be a constant expression, so every Texts member joined here
        /// must itself be a const string; the literal &lt;FILENAME&gt; marker is kept in the text
        /// exactly as written.
        /// </summary>
        public const string Culture01_frmMain_008 = "There was an unhandled error!" + Texts.TXT_CR_LF + Texts.TXT_CR_LF +
                                                    "The details have been written to the file:" + Texts.TXT_CR_LF + "<FILENAME>" + Texts.TXT_CR_LF + Texts.TXT_CR_LF +
                                                    "Contact our customer service " + Texts.PLACEHOLDER_ADDRESS + " sending that file.";
        public const string Culture01_frmMain_012 = Texts.MSG_TEXT_QUESTION_PREPARE_EMAIL_ERROR_TO_SUPPORT;
        /// <summary>
        /// The &lt;PROCESSNAME&gt; marker stays in the text as written, because nothing in this
        /// class fills it.
        /// </summary>
        public const string Culture01_frmMain_013 = "The mail editor '<PROCESSNAME>' ended with an error!";
        public const string Culture01_frmMain_014 = "Opening of the mail editor failed!" + Texts.TXT_CR_LF + Texts.TXT_CR_LF + "Error details:" + Texts.TXT_CR_LF + Texts.PLACEHOLDER_EXCEPTION;
        public const string Culture01_frmMain_015 = "Preparation of the mail failed!" + Texts.TXT_CR_LF + Texts.TXT_CR_LF + "Error details:" + Texts.TXT_CR_LF + Texts.PLACEHOLDER_EXCEPTION;
        public const string Culture01_frmMain_017 = Texts.MSG_TEXT_ERROR_CONNEC_OR_SEND_TO_SERVER_FAILED;
        public const string Culture01_frmMain_018 = Texts.MSG_TEXT_ERROR_CONNEC_OR_RECEPT_TO_CLIENT_FAILED;
        public const string Culture01_Settings_020 = Paths.PATH_DOC_FOLDER_CANLOGPARSER;
        public const string Culture01_Settings_040 = Paths.FILENAME_DUMMY;
    }
}
