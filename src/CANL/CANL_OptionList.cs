/*
 * An option list offering five output formats: plain text, plus CSV and ASC each with and without
 * padding. Each option's value is its own index constant, typed as UInt32.
 */
using System;

namespace BriveRa.CANL
{
    public class CANL_OptionList : BASE.OptionList
    {
        /// <summary>
        /// The constructor adds the options in the same order as these values, 0 to 4, so a new
        /// format needs both a constant and an Add in matching order.
        /// </summary>
        public const uint OPTION_INDEX_TEXT                 = 0;
        public const uint OPTION_INDEX_CSV_WITHOUT_PADDING  = 1;
        public const uint OPTION_INDEX_CSV_WITH_PADDING     = 2;
        public const uint OPTION_INDEX_ASC_WITHOUT_PADDING  = 3;
        public const uint OPTION_INDEX_ASC_WITH_PADDING     = 4;

        public CANL_OptionList()
        {
            Add(new CANL_Option("Plain Text",           OPTION_INDEX_TEXT,                typeof(UInt32)));
            Add(new CANL_Option("CSV Without Padding",  OPTION_INDEX_CSV_WITHOUT_PADDING, typeof(UInt32)));
            Add(new CANL_Option("CSV With Padding",     OPTION_INDEX_CSV_WITH_PADDING,    typeof(UInt32)));
            Add(new CANL_Option("ASC Without Padding",  OPTION_INDEX_ASC_WITHOUT_PADDING, typeof(UInt32)));
            Add(new CANL_Option("ASC With Padding",     OPTION_INDEX_ASC_WITH_PADDING,    typeof(UInt32)));
        }
    }
}
