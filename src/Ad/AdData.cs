using System;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Ad
{
    /// <summary>
    /// An ad's data as its server answered it.
    /// </summary>
    [Serializable]
    public class AdData
    {
        /// <summary>
        /// The server's answer for the ad.
        /// </summary>
        public SerializableHashtable responseData;
    }
}
