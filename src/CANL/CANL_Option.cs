/*
 * An Option subclass that only passes name, value, value type and optional notes to the base
 * constructor.
 */
using BriveRa.BASE;
using System;

namespace BriveRa.CANL
{
    public class CANL_Option : Option
    {
        #region Constructors / Destructor

        public CANL_Option(string name, object value, Type valueType, string notes = null)
            : base(name, value, valueType, notes)
        {
        }

        private CANL_Option()
        {
        }
        #endregion
    }
}
