using System;
using System.Collections;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// A Hashtable marked serializable.
    /// </summary>
    [Serializable]
    public class SerializableHashtable : Hashtable
    {
    }
}
