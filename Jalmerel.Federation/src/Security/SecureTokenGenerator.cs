/*
 * Creates random 60-character tokens from a cryptographic random generator through one shared
 * instance; each call fills a fresh 30-byte buffer and turns it into hex text.
 */
using System.Security.Cryptography;
using System.Text;

namespace Jalmerel.Federation.Security
{
    /// <summary>
    /// Creates random tokens of exactly 60 characters
    /// </summary>
    public class SecureTokenGenerator
    {
        private static SecureTokenGenerator instance = null;

        public static SecureTokenGenerator Instance
        {
            get
            {
                return instance ?? (instance = new SecureTokenGenerator());
            }
        }

        /// <summary>
        /// 30 random bytes as 60 hex characters
        /// </summary>
        public string CreateToken()
        {
            byte[] tokenBytes = new byte[30];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(tokenBytes);
            }

            StringBuilder token = new StringBuilder(60);
            // Each byte becomes two lowercase hex digits with a leading zero, e.g. 10 gives "0a"
            // and 255 gives "ff", so 30 bytes always give 60 characters.
            for (int i = 0; i < tokenBytes.Length; i++)
                token.Append(tokenBytes[i].ToString("x2"));

            return token.ToString();
        }
    }
}
