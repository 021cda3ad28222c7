/*
 * Stand-in for the maker's native ElroLinLIB.dll, which cannot be had here.
 * It does NOT encrypt: ElroLin_Encrypt writes its four inputs one after another
 * into the output buffer and returns their total length, or 0 when they do not fit.
 * Built with gcc into libElroLinLIB.so, which Mono loads for "ElroLinLIB.dll".
 */
#include <string.h>

int ElroLin_Encrypt(const unsigned char *pPlain1, int lPlain1,
                    const unsigned char *pPlain2, int lPlain2,
                    const unsigned char *pPlain3, int lPlain3,
                    const unsigned char *pPlain4, int lPlain4,
                    unsigned char *pEncrypted, int lEncrypted)
{
    const unsigned char *parts[4] = { pPlain1, pPlain2, pPlain3, pPlain4 };
    const int lengths[4] = { lPlain1, lPlain2, lPlain3, lPlain4 };
    int total = 0;
    int i;

    for (i = 0; i < 4; i++)
    {
        if (lengths[i] < 0 || lengths[i] > lEncrypted - total)
            return 0;
        total += lengths[i];
    }
    total = 0;
    for (i = 0; i < 4; i++)
    {
        memcpy(pEncrypted + total, parts[i], (size_t)lengths[i]);
        total += lengths[i];
    }
    return total;
}
