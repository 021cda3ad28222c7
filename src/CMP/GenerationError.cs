/*
 * Result codes for a generation step: OK is 0, and each input, output, data, library or
 * temporary-file failure has its own code from 0x01 to 0x0C.
 */
namespace BriveRa.CMP
{
    public enum GenerationError
    {
        OK = 0,
        ERR_FILE_IN_ACCESS = 0x01,
        ERR_FILE_OUT_ACCESS = 0x02,
        ERR_FILE_OUT_COMPILATION = 0x03,
        ERR_FILE_IN_READ_HDR = 0x04,
        ERR_FILE_OUT_WRITE_HDR = 0x05,
        ERR_LIBRARY_LOAD_FAILED = 0x06,
        ERR_DATA_GENERIC_CONVERSION = 0x07,
        ERR_FILE_IN_READ_DATA = 0x08,
        ERR_FILE_OUT_WRITE_DATA = 0x9,
        ERR_DATA_ENCRYPTION_ERROR = 0xA,
        ERR_FILE_TMP_NOT_DELETED = 0xB,
        ERR_FILE_BINARY_COPY_FAILED = 0xC
    };
}
