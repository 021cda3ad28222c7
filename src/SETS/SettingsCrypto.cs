using System;
using System.Security.Cryptography;
using System.Text;

namespace BriveRa.SETS
{
    /// <summary>
    /// A stateless helper; all members are static. The data can be read back only by the same
    /// Windows user, because of the CurrentUser scope.
    /// </summary>
    public class SettingsCrypto
    {
        /// <summary>
        /// DPAPI scope of the SettingsCrypto, determines the rule - currently <c>CurrentUser</c>.
        /// </summary>
        private static readonly DataProtectionScope Scope = DataProtectionScope.CurrentUser;

        /// <summary>
        /// Optional entropy (additional salt to protection process).
        /// </summary>
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("");

        /// <summary>
        /// Encrypts string UTF8 content with <see cref="ProtectedData"/> Data<c>Protection API</c>.
        /// </summary>
        /// <param name="plainText">Unprotected string content that needs to be obfuscated (encrypted) via DPAPI.</param>
        /// <returns>Protected string content as a result of encryption operation via DPAPI.</returns>
        public static string EncryptString(string plainText)
        {
            // Null and empty input are returned unchanged, so an empty stored value stays empty
            // and is not protected.
            if (string.IsNullOrEmpty(plainText))
            {
                return plainText;
            }

            // Any failure returns an empty string, so a caller cannot tell a failed protection
            // from empty input.
            try
            {
                // store UTF8 bytes
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);

                // use DPAPI to encrypt data with scope and entropy rules
                byte[] encrypted = ProtectedData.Protect(plainBytes, Entropy, Scope);

                // return as base64 encoded string for object storage
                return Convert.ToBase64String(encrypted);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Decrypts string UTF8 content with <see cref="ProtectedData"/> Data<c>Protection API</c>.
        /// </summary>
        /// <param name="encryptedText">Protected string content that needs to be reversed (decrypted) via DPAPI.</param>
        /// <returns>Unprotected string content as a result of decryption operation via DPAPI.</returns>
        public static string DecryptString(string encryptedText)
        {
            // Null and empty input are returned unchanged, which mirrors EncryptString.
            if (string.IsNullOrEmpty(encryptedText))
            {
                return encryptedText;
            }

            // Bad Base64, or data that another user or machine protected, throws inside this
            // block. The exception is caught and an empty string is returned.
            try
            {
                // convert from base64 string to bytes
                byte[] encryptedBytes = Convert.FromBase64String(encryptedText);

                // use DPAPI to decrypt data with scope and entropy rules
                byte[] plainBytes = ProtectedData.Unprotect(encryptedBytes, Entropy, Scope);

                // return decrypted UTF8 result
                return Encoding.UTF8.GetString(plainBytes);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
