using System;
using System.Xml.Serialization;

namespace Ixdalor.Ad
{
    /// <summary>
    /// Base of the events that the SDK sends to its server.
    /// </summary>
    [Serializable]
    public class AdEvent
    {
        /// <summary>
        /// The event type identifier.
        /// </summary>
        [XmlElement("EventId")]
        public string EventId { get; internal set; }

        internal AdEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalor.Ad.AdEvent"/> class.
        /// </summary>
        /// <param name="eventId">Event type identifier</param>
        public AdEvent(string eventId)
        {
            EventId = eventId;
        }
    }

    /// <summary>
    /// Categories of failure reported for an ad request.
    /// </summary>
    public enum ErrorType {
        INTERNAL_ERROR,
        INVALID_REQUEST,
        NETWORK_ERROR,
        NO_FILL,
        SERVER_ERROR
    };

    /// <summary>
    /// Frame identifiers A to Z, with INVALID as the last member.
    /// </summary>
    public enum FrameId {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U,
        V, W, X, Y, Z, INVALID
    };
}
