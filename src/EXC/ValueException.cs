using System;

namespace BriveRa.EXC
{
    /// <summary>
    /// Thrown when a value is outside what a field or an option accepts.
    /// </summary>
    public class ValueException : Exception
    {
        public ValueException(string message) : base(message)
        {
        }
    }
}
