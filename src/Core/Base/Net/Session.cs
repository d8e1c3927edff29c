namespace Ixdalor.Core.Base.Net
{
	/// <summary>
	/// The SDK's session with its server.
	/// </summary>
	public class Session
	{
		static readonly Session instance = new Session ();

		/// <summary>
		/// The one session.
		/// </summary>
		public static Session Instance {
			get {
				return instance;
			}
		}

		/// <summary>
		/// The OAuth consumer key that the SDK's requests are signed with.
		/// </summary>
		public string ConsumerKey { get; private set; }

		/// <summary>
		/// The OAuth consumer secret that the SDK's requests are signed with.
		/// </summary>
		public string ConsumerSecret { get; private set; }

		/// <summary>
		/// Keeps the OAuth consumer key and secret.
		/// </summary>
		public void SetConsumer (string key, string secret)
		{
			ConsumerKey = key;
			ConsumerSecret = secret;
		}
	}
}
