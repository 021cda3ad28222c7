/*
 * An option list with two UInt32-valued entries, "LUA Binary" and "Controller S.N. Locked", whose
 * values are their index constants 0 and 1.
 */
using System;

namespace BriveRa.CMP
{
    public class CMP_OptionList : BASE.OptionList
    {
        public const uint OPTION_INDEX_LUA_BINARY = 0;
        public const uint OPTION_INDEX_LUA_CONTROLLER_SN_LOCKED = 1;

        public CMP_OptionList()
        {
            Add(new CMP_Option("LUA Binary", OPTION_INDEX_LUA_BINARY, typeof(UInt32)));
            Add(new CMP_Option("Controller S.N. Locked", OPTION_INDEX_LUA_CONTROLLER_SN_LOCKED, typeof(UInt32)));
        }
    }
}
