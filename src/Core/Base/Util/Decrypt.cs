using System;
using System.Text;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// Reads secrets out of the app settings.
    /// </summary>
    public class Decrypt
    {
        /// <summary>
        /// The OAuth consumer secret held by the settings' verifier as Base64 of its UTF-8 bytes;
        /// throws FormatException where the verifier isn't Base64.
        /// </summary>
        public static string DecryptVerifier(string verifier)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(verifier));
        }
    }
}
