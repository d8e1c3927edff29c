using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// JSON text to and from objects.
    /// </summary>
    public class JSONUtil
    {
        /// <summary>
        /// The object as JSON text.
        /// </summary>
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// A JSON object's entries; numbers arrive as long.
        /// </summary>
        public static Dictionary<string, object> Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
        }
    }
}
