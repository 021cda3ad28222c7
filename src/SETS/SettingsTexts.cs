/*
 * Text pieces for describing a setting's allowed range and unit, plus one template that uses the
 * <MIN> and <MAX> tokens.
 */
namespace BriveRa.SETS
{
    internal static class SettingsTexts
    {
        /// <summary>
        /// Read in order, the pieces with values between them form a sentence: FROM 0, TO 100,
        /// DEFAULT 50, STEP 5, UM_OPEN, "%", UM_CLOSE gives "Possible range from 0 to 100, default
        /// value 50, step 5 [%]."
        /// </summary>
        internal const string TXT_SETS_RANGE_FROM         = "Possible range from ";
        internal const string TXT_SETS_RANGE_TO           = " to ";
        internal const string TXT_SETS_RANGE_DEFAULT      = ", default value ";
        internal const string TXT_SETS_RANGE_STEP         = ", step ";
        internal const string TXT_SETS_RANGE_UM_OPEN      = " [";
        internal const string TXT_SETS_RANGE_UM_CLOSE     = "].";
        internal const string TXT_SETS_UM_MS              = "ms";
        internal const string TXT_SETS_UM_CHARS           = "Chars";
        internal const string TXT_SETS_UM_PERCENTAGE      = "%";
        internal const string TXT_VALID_RANGE_IS = "Valid range is <MIN> to <MAX>.";
    }
}
