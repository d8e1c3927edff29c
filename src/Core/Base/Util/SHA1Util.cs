using System;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// SHA-1 digests.
    /// </summary>
    public class SHA1Util
    {
        /// <summary>
        /// SHA-1 of the string's UTF-8 bytes as 40 lowercase hex digits.
        /// </summary>
        public static string GetSHA1Hex(string text)
        {
            return Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
