using System.Xml.Serialization;

namespace Ixdalor.Ad
{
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
