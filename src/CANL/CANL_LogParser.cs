/*
 * Converts a binary CAN log into text lines. The file starts with a 4-byte version, followed by
 * fixed 20-byte entries. Parse reads the entries one at a time and hands each to _ParseEntry,
 * which builds a CANL_Packet. Valid packets are formatted as plain text, CSV or ASC depending on
 * outputType. Progress, messages and abort requests go through optional callbacks, and errors are
 * reported through updateOutput rather than thrown.
 */
namespace BriveRa.CANL
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;

    public class CANL_LogParser
    {
        /// <summary>
        /// Each entry holds a uint32 timestamp, a uint32 CAN ID, uint32 flags and 8 payload bytes
        /// (4 + 4 + 4 + 8 = 20).
        /// </summary>
        public const int ENTRY_SIZE = 20;
        /// <summary>
        /// Timestamp ticks per second: 96,000,000 ticks is 1.0 s.
        /// </summary>
        private const int CORE_CLOCK_FR_HZ = 96000000;

        private string _filename { get; }
        private uint _version { get; }

        public CANL_LogParser(string filename)
        {
            _filename = filename;
        }

        /// <summary>
        /// Returns null unless the buffer holds exactly ENTRY_SIZE bytes. Fields are read
        /// little-endian by BinaryReader.
        /// </summary>
        public CANL_Packet _ParseEntry(byte[] data, bool preciseDLC = false)
        {
            CANL_Packet pkg = null;

            if (data.Length == ENTRY_SIZE)
                using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
                {
                    uint objTimeStamp = br.ReadUInt32();
                    // For example 48,000,000 ticks gives 0.5 s; float keeps about seven
                    // significant digits.
                    float time = (float)objTimeStamp / CORE_CLOCK_FR_HZ;
                    uint canID = br.ReadUInt32();
                    uint objFlags = br.ReadUInt32();
                    byte[] payload = new byte[0];

                    // The length is bits 16 to 19 of the flags, so 0x00080000 gives 8; the 4-bit
                    // field allows up to 15.
                    byte length = (byte)((objFlags & 0x000f0000) >> 16);

                    char type = '?';
                    // When bit 30 is set the entry is a remote frame; it is given no payload and
                    // payload stays empty.
                    if ((objFlags & 0x40000000) == 0x40000000)
                    {
                        type = 'R';
                    }
                    else
                    {
                        type = 'D';
                        // With preciseDLC only the length's bytes are read. Otherwise all 8
                        // payload bytes are taken, whatever the length says.
                        if (preciseDLC)
                            payload = br.ReadBytes(length);
                        else
                            payload = br.ReadBytes(8);
                    }

                    pkg = new CANL_Packet(canID, length, payload, 0, time, type, "");
                }
            return pkg;
        }

        /// <summary>
        /// outputType 0 is ToString, 1 and 2 are CSV with ';' without and with padding, and 3 and 4
        /// are ASC without and with padding. Any other value writes empty text for each entry.
        /// Errors on the source file are caught by the outer handler, and errors on the destination
        /// file by the inner one.
        /// </summary>
        public void Parse(string outFFN, uint outputType, Action<string, bool> updateOutput = null, Action<int> updatePerthousand = null, Func<bool> checkIfAborted = null)
        {
            if (updateOutput != null)
                updateOutput("Process start...\r\n", true);

            try
            {
                int timeStart = Environment.TickCount;
                using (BinaryReader brSource = new BinaryReader(File.Open(_filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    // A file shorter than 4 bytes throws here, and the outer handler reports it.
                    uint version = brSource.ReadUInt32();
                    try
                    {
                        using (StreamWriter swDestination = new StreamWriter(outFFN))
                        {
                            uint nr = 0;

                            if (updateOutput != null)
                                updateOutput($"Log version: {version}\r\n", false);

                            // For example 204 bytes gives (204 - 4) / 20 = 10 entries; a partial
                            // trailing entry is not counted.
                            long nrOfEntries = ((brSource.BaseStream.Length - 4) / ENTRY_SIZE);
                            int perthousand = 0;
                            if (outputType == 3 || outputType == 4)
                                swDestination.Write("base hex  timestamps absolute\n");
                            byte[] data;
                            do
                            {
                                // Checked before each entry. On abort the lines written so far
                                // stay in the output file.
                                if (checkIfAborted != null && checkIfAborted() == true)
                                {
                                    if (updateOutput != null)
                                        updateOutput("Aborted!\r\n", false);

                                    swDestination.Close();
                                    return;
                                }

                                data = brSource.ReadBytes(ENTRY_SIZE);
                                // A short read means the end of the file, and the do-while stops
                                // on the same test.
                                if (data.Length >= ENTRY_SIZE)
                                {
                                    var frame = _ParseEntry(data, false);
                                    if (frame.IsValid)
                                    {
                                        frame.Nr = nr;
                                        var msg = string.Empty;

                                        switch (outputType)
                                        {
                                            case 0:
                                                msg = frame.ToString() + "\r\n";
                                                break;
                                            case 1:
                                                msg = frame.ToCSV(false, ';') + "\r\n";
                                                break;
                                            case 2:
                                                msg = frame.ToCSV(true, ';') + "\r\n";
                                                break;
                                            case 3:
                                                msg = frame.ToASC(false, 1, "Rx") + "\r\n";
                                                break;
                                            case 4:
                                                msg = frame.ToASC(true, 1, "Rx") + "\r\n";
                                                break;
                                        }
                                        swDestination.Write(msg);
                                    }

                                    // nr advances for invalid frames too, so numbers follow the
                                    // entries' position in the file.
                                    nr++;
                                    // For example with 10 entries, after the third the value is
                                    // (1000 / 10) * 3 = 300.
                                    perthousand = (int)((1000.0f / nrOfEntries) * (float)nr);
                                    updatePerthousand?.Invoke(perthousand);
                                }
                            } while (data.Length >= ENTRY_SIZE);

                            int timeEnd = Environment.TickCount;
                            TimeSpan ts = TimeSpan.FromMilliseconds(timeEnd - timeStart);

                            if (updateOutput != null)
                            {
                                updateOutput($"Entries quantity: {nr}\r\n", false);
                                updateOutput("Process finished without errors\r\n", false);
                                updateOutput($"Lasted: {ts.Hours}h {ts.Minutes}m {ts.Seconds}s {ts.Milliseconds}ms\r\n", false);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        if (updateOutput != null)
                            updateOutput($"Destination file error: {err.Message}\r\n", false);
                    }
                }
            }
            catch (Exception err)
            {
                if (updateOutput != null)
                    updateOutput($"Source file error: {err.Message}\r\n", false);
            }
        }
    }
}
