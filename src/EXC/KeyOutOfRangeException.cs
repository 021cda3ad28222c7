using System;

namespace BriveRa.EXC
{
    /// <summary>
    /// Thrown when a record key is built from a key number outside its table's range.
    /// </summary>
    public class KeyOutOfRangeException : Exception
    {
        public KeyOutOfRangeException(string message) : base(message)
        {
        }
    }
}
