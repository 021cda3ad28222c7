/*
 * Holds one logged packet: id, length code, up to 8 data bytes, sequence number, time, type and
 * comment. Validity is decided once, in the constructor, from the length code, data length and
 * type. The packet can be rendered as an aligned text line, a separator-delimited line or an
 * ASC-style line. Equality compares content only, not Nr, Time or Comment.
 */
using System;
using System.Linq;

namespace BriveRa.CANL
{
    public class CANL_Packet : IEquatable<CANL_Packet>
    {
        public byte[] Data { get; }
        public uint Id { get; } = PACKET_DROP_INDICATOR;
        public byte Dlc { get; } = byte.MaxValue;
        public uint Nr { get; set; }        // starting from 0!!
        public float Time { get; }
        public char Type { get; }
        public string Comment { get; set; }
        public bool IsValid { get; }
        
        private const uint PACKET_DROP_INDICATOR = 0xFFFFFFFF;
        public const char TYPE_DATA    = 'D';
        public const char TYPE_REMOTE  = 'R';
        public const char TYPE_UNKNOWN = '?';

        private const char CSV_SEP = ';';

        #region Constructors / Destructor
        /// <summary>
        /// IsValid is true only when Dlc and Data.Length are both at most 8 and Type is 'D' or 'R',
        /// so TYPE_UNKNOWN always yields an invalid packet. Data must not be null, because its
        /// Length is read here.
        /// </summary>
        public CANL_Packet(uint id, byte dlc, byte [] data, uint nr, float time, char type, string comment)
        {
            Id = id;
            Dlc = dlc;
            Data = data;
            Nr = nr;
            Time = time;
            Type = type;
            Comment = comment;

            if ((Dlc >= 0) && (Dlc <= 8) && (Data.Length >= 0) && (Data.Length <= 8))
            {
                if ((Type == TYPE_DATA) || (Type == TYPE_REMOTE))
                {
                    // Only valid packets with the drop indicator as id get the warning comment,
                    // which replaces any comment passed in.
                    if (Id == PACKET_DROP_INDICATOR)
                    {
                        Comment = "*** BEWARE! [Data loss marker] ***";
                    }
                    IsValid = true;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Bytes at or beyond Dlc print as three spaces to keep columns aligned. E.g. Nr 5, Time
        /// 1.5, Id 0x123, type D, Dlc 2 and data {11,22,0,0} give "00000005) t:1.50000000 +
        /// 0x00000123 - D - 2 - 11 22" followed by six spaces and the comment.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Format("{0:D8}) t:{1:0.00000000} +  0x{2:X8} - {3} - {4} -", Nr, Time, Id, Type, Dlc);

            for (int i = 0; i < Data.Length; i++)
            {
                byte b = Data[i];
                if (i < Dlc)
                {
                    ret += string.Format(" {0:X2}", b);
                }
                else
                {
                    ret += "   ";
                }
            }

            ret += " " + Comment;

            return ret;
        }

        /// <summary>
        /// Every Data byte gets a column, however small Dlc is. Positions beyond Dlc hold "FF" when
        /// fill is set and are empty otherwise. E.g. Dlc 2 with four data bytes gives
        /// "...;2;11;22;FF;FF; comment".
        /// </summary>
        public string ToCSV(bool fill = true, Char sep = CSV_SEP)
        {
            string ret = string.Format("{0:D8}{1}{2:0.00000000}{3}{4:X8}{5}{6}{7}{8}{9}", Nr, sep, Time, sep, Id, sep, Type, sep, Dlc, sep);

            for (int i = 0; i < Data.Length; i++)
            {
                byte b = Data[i];
                if (i < Dlc)
                {
                    ret += string.Format("{0:X2}{1}", b, sep);
                }
                else
                {
                    if (fill)
                    {
                        ret += "FF";
                    }
                    ret += string.Format("{0}", sep);
                }
            }

            ret += " " + Comment;

            return ret;
        }

        /// <summary>
        /// Time gets at least two integer digits and five decimals, and Id at least three hex
        /// digits. No comment is written. E.g. Time 1.5, Id 0x123, type D, Dlc 2 gives "01.50000 1
        /// 123 Rx d 2 11 22".
        /// </summary>
        public string ToASC(bool fill = true, int channel = 1, string dir = "Rx")
        {
            string ret = string.Format("{0:00.00000} {1} {2:X3} {3} {4} {5}", Time, channel, Id, dir, Type.ToString().ToLower(), Dlc);

            for (int i = 0; i < Data.Length; i++)
            {
                byte b = Data[i];
                if (i < Dlc)
                {
                    ret += string.Format(" {0:X2}", b);
                }
                else
                {
                    if (fill)
                    {
                        ret += " FF";
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// A null other gives false. Data is compared element by element, including bytes beyond
        /// Dlc.
        /// </summary>
        public bool Equals(CANL_Packet other)
        {
            if (other == null)
            {
                return false;
            }
            return (Id == other.Id) && (Dlc == other.Dlc) && (Type == other.Type) && Data.SequenceEqual(other.Data);
        }
        #endregion
    }
}
