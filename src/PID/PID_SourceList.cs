using System;
using System.Collections.Generic;
using System.Linq;

namespace BriveRa.PID
{
    /// <summary>
    /// PID_Source derived class; a list of PID_Source that are currently supported as acceptable responses
    /// Needed a derived class, only for the 'ToString()' method as the list are either
    /// SAE J1939, or SAE J1979.
    /// </summary>
    public class PID_SourceList : List<PID_Source>
    {
        /// <summary>
        /// Override ToString() method of Object to list each item with a comma and a space seperator.
        /// Use the 'ID'.
        /// </summary>
        public override string ToString()
        {
            Int32 i = 1;
            String str = "";

            // i counts from 1, so the item at Count - 1 gets " and " and the last gets nothing:
            // for A, B, C this gives "A, B and C".
            foreach (PID_Source psi in this)
            {
                if (i < this.Count - 1)
                {
                    str += psi.ID + ", ";
                }
                else if (i == this.Count - 1)
                {
                    str += psi.ID + " and ";
                }
                else
                {
                    str += psi.ID;
                }

                ++i;
            }

            return str;
        }

        /// <summary>
        /// KeyNames are ID String, List<String, so it is separate from Values to allow some
        /// deprecated items(s) but not in list of choices.
        /// </summary>
        public List<String> Keys
        {
            get { return _keys; }
        }
        /// <summary>
        /// Keys tracks only the items added through this class's Add; items added through a base
        /// List reference are missed.
        /// </summary>
        private List<String> _keys = new List<String>();
        
        /// <summary>
        /// Hides List<PID_Source>.Add(PID_Source item).
        /// Adds an item at the end to the List<String> of PID_Source, but also adds to a separate
        /// List<String>, so there can be items which are deprecated, but are still usable.
        /// </summary>
        public new void Add(PID_Source item)
        {
            base.Add(item);
            // Adding through a List<PID_Source> reference skips this hidden method, and _keys then
            // falls out of step.
            _keys.Add(item.ID);
        }

        /// <summary>
        /// Checks if a source id has a match. Decprecated IDs are not valid and will not have a match, return false.
        /// </summary> 
        public Boolean IsPresent(String id)
        {
            foreach (PID_Source psi in this)
            {
                if (id == psi.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Default constructor to create Source Lists S.
        /// </summary>
        public PID_SourceList(Boolean IsJ1939) : base()
        {
            // Order of insertion is for protocol order of priority in which to transmit, but also
            // controls display order of filters in DataGridViewComboBoxCell when "IsJ1979" || "IsC2+"
            Add(new PID_Source(""));      //   Supported.
            // Insertion order sets the order of the combo box entries; "" comes first so a row can
            // have no source.
            Add(new PID_Source(PID_Source.ID_ECU));
            if (!IsJ1939)
            {
                Add(new PID_Source(PID_Source.ID_CONTROLLER_DEVICE_TEMPERATURE));
                Add(new PID_Source(PID_Source.ID_CONTROLLER_DEVICE_VOLT));
                Add(new PID_Source(PID_Source.ID_EXHAUST_GAS_TEMPERATURE_EXTERNAL));
                Add(new PID_Source(PID_Source.ID_EXHAUST_GAS_TEMPERATURE_INTERNAL));
            }
            Add(new PID_Source(PID_Source.ID_CONST));
        }
    }
}
