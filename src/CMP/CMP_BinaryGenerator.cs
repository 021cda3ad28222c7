/*
 * Builds an output binary from an input file in two stages. Generate first runs an external tool
 * that writes a temporary file. For version 0 it copies that file unchanged to the output.
 * Otherwise _PrepareHeaders copies the file's first 23 bytes with byte 5 set to 0xFF. _PrepareData
 * then passes the rest, with 256 random bytes, the parsed controller serial and the version,
 * through the native ElroLin_Encrypt call and appends its result. Each step yields a
 * GenerationError and later steps run only while it is OK; the temporary file is deleted at the
 * end.
 */
using BriveRa.BASE;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace BriveRa.CMP
{
    public class CMP_BinaryGenerator
    {
        /// <summary>
        /// Serial format is four groups of 8 hex digits separated by dashes; _PrepareData later
        /// parses each group as hex.
        /// </summary>
        public static string CONTROLLERSN_REGEX = @"^[a-fA-F0-9]{8}-[a-fA-F0-9]{8}-[a-fA-F0-9]{8}-[a-fA-F0-9]{8}$";
        public const string CONTROLLERSN_SECTION_VALID_CAHRS = "ABCDEF0123456789";


        /// <summary>
        /// Native entry point taking four input buffers with their lengths, plus an output buffer
        /// and its capacity. The code treats a positive result as the number of bytes written to
        /// pEncrypted and anything else as failure.
        /// </summary>
        [DllImport("ElroLinLIB.dll", EntryPoint = "ElroLin_Encrypt", CallingConvention = CallingConvention.StdCall)]
        public static extern int 
        ElroLin_Encrypt(byte[] pPlain1, int  lPlain1,
                          byte[] pPlain2, int  lPlain2,
                          byte[] pPlain3, int  lPlain3,
                          byte[] pPlain4, int  lPlain4,
                          IntPtr pEncrypted, int lEncrypted);


        #region Constructors / Destructor
        /// <summary>
        /// Only stores its arguments; no file or tool is touched until IsCompilerAvailable or
        /// Generate is called.
        /// </summary>
        public CMP_BinaryGenerator(uint ver, string toolDirectoriPath, string toolFileName, string inFilename, string outFilename, string controllerSN)
        {
            _ver = ver;
            _toolDirectoriPath = toolDirectoriPath;
            _toolFileName = toolFileName;
            _inFilename = inFilename;
            _outFilename = outFilename;
            _controllerSN = controllerSN;
        }
        #endregion


        private uint   _ver;
        private string _toolDirectoriPath;
        private string _toolFileName;
        private string _inFilename;
        private string _outFilename;
        private string _controllerSN;

        /// <summary>
        /// Generate opens both streams, and _PrepareHeaders then _PrepareData read and write them,
        /// so those two must run after the opening and in that order.
        /// </summary>
        private BinaryReader _inStream;
        private BinaryWriter _outStream;

        /// <summary>
        /// Written over header byte 5, and as the last byte of the 17-byte serial block.
        /// </summary>
        private const byte ELROLIN_BIN_HDR_VAL = 0xFF;
        /// <summary>
        /// The first 23 bytes of the tool's output are copied as a header instead of being passed
        /// to ElroLin_Encrypt.
        /// </summary>
        private const int HDR_SIZE = 23;

        private void _Report(string msg)
        {
        }

        /// <summary>
        /// The pattern is anchored, so the whole string must be a serial.
        /// </summary>
        public static bool IsControllerSNValid(string controllerSN)
        {
            bool ok = true;

            // A null serial makes Regex.IsMatch throw ArgumentNullException instead of returning
            // false.
            ok = System.Text.RegularExpressions.Regex.IsMatch(controllerSN, CONTROLLERSN_REGEX);
            return ok;
        }

        public bool IsVERValid()
        {
            return true;
        }

        /// <summary>
        /// Only checks that a file exists at the tool directory joined with the tool name; the tool
        /// is not run here.
        /// </summary>
        public bool IsCompilerAvailable()
        {
            bool ok = true;
            string toolFullFilename = Path.Combine(_toolDirectoriPath, _toolFileName);
            if (!File.Exists(toolFullFilename))
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Reads exactly HDR_SIZE bytes from the current input position. A short read gives
        /// ERR_FILE_IN_READ_HDR and nothing is written. On success the input is left at byte 23,
        /// where _PrepareData starts reading.
        /// </summary>
        private GenerationError _PrepareHeaders()
        {
            GenerationError rc = GenerationError.OK;

            int readBytes;
            byte[] inHdr = new byte[HDR_SIZE];

            try
            {
                readBytes = _inStream.Read(inHdr, 0, HDR_SIZE);

                if (readBytes != HDR_SIZE)
                {
                    rc = GenerationError.ERR_FILE_IN_READ_HDR;
                }
                else
                {
                    inHdr[5] = ELROLIN_BIN_HDR_VAL;
                    // A failure writing the header gives ERR_FILE_OUT_WRITE_HDR, while read
                    // exceptions fall to the outer catch.
                    try
                    {
                        _outStream.Write(inHdr);
                    }
                    catch
                    {
                        rc = GenerationError.ERR_FILE_OUT_WRITE_HDR;
                    }
                }
            }
            catch (Exception e)
            {
                _Report("_PrepareHeaders: Excpetion =  " + e.Message);
                rc = GenerationError.ERR_FILE_IN_READ_HDR;
            }

            _Report(string.Format("_PrepareHeaders: terminated with rc =  {0}", rc));
            return rc;
        }

        /// <summary>
        /// Writes n as four little-endian bytes at bytes[pos] to bytes[pos + 3] on any platform,
        /// reversing BitConverter output on big-endian machines. E.g. 0x12345678 becomes 78 56 34
        /// 12. The array needs at least pos + 4 bytes, or an IndexOutOfRangeException occurs.
        /// </summary>
        public static void UInt32ToByteArray (ref byte[] bytes, int pos, UInt32 n)
        {
            byte[] bytesOrd = System.BitConverter.GetBytes(n);
            if (!System.BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytesOrd);
            }
            for (int i = 0; i < bytesOrd.Length; i++)
            {
                bytes[pos + i] = bytesOrd[i];
            }
        }

        /// <summary>
        /// Fills a new array of the given size from the platform's cryptographic random generator,
        /// which is disposed after use.
        /// </summary>
        private byte[] GetRandomByteArray(int size)
        {
            byte[] ayBitNumbers = new byte[size];
            using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                random.GetBytes(ayBitNumbers);
            }
            return ayBitNumbers;
        }

        /// <summary>
        /// The 5 MiB (5,242,880-byte) unmanaged output buffer is freed in finally on every path.
        /// The same size is passed to ElroLin_Encrypt as its capacity, so both must change
        /// together.
        /// </summary>
        private GenerationError _PrepareData()
        {
            GenerationError rc = GenerationError.OK;

            IntPtr encrypted = Marshal.AllocHGlobal(5 * 1024 * 1024);
            try
            {
                byte[] rnd = GetRandomByteArray(256);

                // The serial block holds four 32-bit groups at offsets 0, 4, 8 and 12, then 0xFF
                // at 16. E.g. a first group "0000000A" gives bytes 0A 00 00 00. It is filled only
                // when a serial is given; a serial that is null or not four dash-separated hex
                // groups throws and ends as ERR_DATA_GENERIC_CONVERSION.
                byte[] inCSN = new byte[17];
                if (_controllerSN != string.Empty)
                {
                    string[] ary = _controllerSN.Split('-');
                    UInt32[]   uary = new UInt32[4];
                    uary[0] = UInt32.Parse(ary[0], System.Globalization.NumberStyles.HexNumber);
                    uary[1] = UInt32.Parse(ary[1], System.Globalization.NumberStyles.HexNumber);
                    uary[2] = UInt32.Parse(ary[2], System.Globalization.NumberStyles.HexNumber);
                    uary[3] = UInt32.Parse(ary[3], System.Globalization.NumberStyles.HexNumber);
                    UInt32ToByteArray(ref inCSN, 0, uary[0]);
                    UInt32ToByteArray(ref inCSN, 4, uary[1]);
                    UInt32ToByteArray(ref inCSN, 8, uary[2]);
                    UInt32ToByteArray(ref inCSN, 12, uary[3]);
                    inCSN[16] = ELROLIN_BIN_HDR_VAL;
                }

                byte[] inVER = new byte[4];
                // Four bytes of _ver in the machine's byte order, since BitConverter is used here
                // without the reversal that UInt32ToByteArray applies.
                inVER = System.BitConverter.GetBytes(this._ver);

                // Everything after the header counts as data, relying on _PrepareHeaders having
                // already consumed 23 bytes. E.g. a 1,023-byte file gives 1,000 data bytes, and a
                // short read gives ERR_FILE_IN_READ_DATA.
                int inDataSize = (int)(_inStream.BaseStream.Length - HDR_SIZE);

                byte[] inData = new byte[inDataSize];
                try
                {
                    int readBytes = _inStream.Read(inData, 0, inDataSize);
                    if (readBytes == inDataSize)
                    {
                        rc = GenerationError.OK;
                    }
                    else
                    {
                        rc = GenerationError.ERR_FILE_IN_READ_DATA;
                    }
                }
                catch (Exception e)
                {
                    _Report("_PrepareData: Exception L1-1 =  " + e.Message);
                    rc = GenerationError.ERR_FILE_IN_READ_DATA;
                }

                if (rc == GenerationError.OK)
                {
                    int encryptedsize;

                    // Any exception from the native call, including a failure to load the library,
                    // is reported as ERR_LIBRARY_LOAD_FAILED. A non-positive size gives
                    // ERR_DATA_ENCRYPTION_ERROR.
                    try
                    {
                        encryptedsize = ElroLin_Encrypt(rnd,
                                                          rnd.Length,
                                                          inCSN,
                                                          inCSN.Length,
                                                          inVER,
                                                          inVER.Length,
                                                          inData,
                                                          inData.Length,
                                                          encrypted,
                                                          5 * 1024 * 1024);

                        if (encryptedsize > 0)
                        {
                            try
                            {
                                // Only the first encryptedsize bytes of the unmanaged buffer are
                                // copied out and written after the header.
                                byte[] encryptedArray = new byte[encryptedsize];
                                Marshal.Copy(encrypted, encryptedArray, 0, encryptedArray.Length);
                                _outStream.Write(encryptedArray);
                                rc = GenerationError.OK;
                            }
                            catch (Exception e)
                            {
                                _Report("_PrepareData: Exception L1-2 =  " + e.Message);
                                rc = GenerationError.ERR_FILE_OUT_WRITE_DATA;
                            }
                        }
                        else
                        {
                            rc = GenerationError.ERR_DATA_ENCRYPTION_ERROR;
                        }
                    }
                    catch (Exception)
                    {
                        encryptedsize = -2;
                        rc = GenerationError.ERR_LIBRARY_LOAD_FAILED;
                    }
                }
            }
            catch (Exception e)
            {
                _Report("_PrepareData: Exception L0 =  " + e.Message);
                rc = GenerationError.ERR_DATA_GENERIC_CONVERSION;
            }
            finally
            {
                _Report("_PrepareData: unmanagd memory freed!");
                Marshal.FreeHGlobal(encrypted);
            }

            _Report(string.Format("_PrepareData: terminated with rc =  {0}", rc));
            return rc;
        }


        /// <summary>
        /// Runs the whole build and returns its GenerationError. A failure to delete the temporary
        /// file at the end replaces rc with ERR_FILE_TMP_NOT_DELETED.
        /// </summary>
        public GenerationError Generate()
        {
            string tempFilePrefix = "output";
            string tempFileExt = "bin";

            // The temporary name is tagged with the current tick count, e.g. output_<ticks>.bin,
            // and placed in the user temp directory.
            string tempFilename = string.Format("{0}_{1}.{2}", tempFilePrefix, System.DateTime.Now.Ticks, tempFileExt);

            GenerationError rc = GenerationError.OK;

            string toolTempFullPath = null;

            #region generate temporary file

            if (rc == GenerationError.OK)
            {
              try
              {
                  toolTempFullPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), tempFilename);

                  using System.Diagnostics.Process process = new System.Diagnostics.Process();
                  System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
                  processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                  processStartInfo.FileName = System.IO.Path.Combine(_toolDirectoriPath, _toolFileName);
                  processStartInfo.WorkingDirectory = _toolDirectoriPath;
                  // The tool runs hidden from its own directory with -s -o and the quoted
                  // temporary and input paths, so paths with spaces stay single arguments.
                  // WaitForExit blocks until the tool ends so its exit code can be read.
                  processStartInfo.Arguments = "-s -o \"" + toolTempFullPath + "\" \"" + _inFilename + "\"";
                  process.StartInfo = processStartInfo;
                  process.Start();
                  process.WaitForExit();
                  _Report(string.Format("Generate: temporary file {0} creation ExitCode: {1}", toolTempFullPath, process.ExitCode));

                  // A compile failure deletes any partial temporary file and returns at once.
                  if (process.ExitCode != 0)
                  {
                     rc = GenerationError.ERR_FILE_OUT_COMPILATION;
                     System.IO.File.Delete(toolTempFullPath);
                     return rc;
                  }
              }
              catch (Exception e)
              {
                 // A tool that cannot be started also returns ERR_FILE_OUT_COMPILATION at once,
                 // skipping the cleanup at the end.
                 _Report("Generate: Exception 1 =  " + e.Message);
                 rc = GenerationError.ERR_FILE_OUT_COMPILATION;
                 return rc;
              }
            }

            #endregion

            if (this._ver != 0)      //Excecute the following code only if the Version is not ZERO (0)
            {
                // Input is opened before output. Each open runs only if everything before it
                // succeeded, and both streams are closed below even when a later step failed.
                try
                {
                    if (rc == GenerationError.OK)
                    {
                        _inStream = new System.IO.BinaryReader(new System.IO.FileStream(toolTempFullPath, System.IO.FileMode.Open));
                    }
                }
                catch (Exception e)
                {
                    _Report("Generate: Exception 2 =  " + e.Message);
                    rc = GenerationError.ERR_FILE_IN_ACCESS;
                }

                try
                {
                    if (rc == GenerationError.OK)
                    {
                        // FileMode.Create replaces any existing output file.
                        _outStream = new System.IO.BinaryWriter(new System.IO.FileStream(_outFilename, System.IO.FileMode.Create));
                    }
                }
                catch (Exception e)
                {
                    _Report("Generate: Exception 3 =  " + e.Message);
                    rc = GenerationError.ERR_FILE_OUT_ACCESS;
                }

                if (rc == GenerationError.OK)
                {
                    rc = _PrepareHeaders();
                }

                if (rc == GenerationError.OK)
                {
                    rc = _PrepareData();
                }

                // Closing the reader and writer also closes the FileStreams they wrap, releasing
                // the temporary file so it can be deleted below.
                if (_inStream != null)
                {
                    _inStream.Close();
                }

                if (_outStream != null)
                {
                    _outStream.Close();
                }
            }
            else //if Version of the Lua Script is ====ZERO====
            {
                try
                {
                    // Version 0 output is the tool's file byte for byte, overwriting any existing
                    // output file.
                    System.IO.File.Copy(toolTempFullPath, _outFilename, true);
                }
                catch (Exception e) //Copy File Exception like files do not exist or security issues
                {
                    _Report("Generate: Exception 3a =  " + e.Message);
                    rc = GenerationError.ERR_FILE_BINARY_COPY_FAILED;
                }
            }

            // Every path that reaches here removes the temporary file, whether the version branch
            // succeeded or not.
            try
            {
                if (System.IO.File.Exists(toolTempFullPath))
                {
                    System.IO.File.Delete(toolTempFullPath);
                }
            }
            catch (Exception e)
            {
                _Report("Generate: Exception 4 =  " + e.Message);
                rc = GenerationError.ERR_FILE_TMP_NOT_DELETED;
            }

            _Report(string.Format("Generate: terminated with rc =  {0}", rc));
            return rc;
        }
    }
}
