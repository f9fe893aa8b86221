/*
 * Turns the network client's ad callbacks into three .NET events, each carrying only the placement
 * param. The client is made in the constructor with this object as the listener it may call back,
 * and the public methods pass straight through to it.
 */
using System;
using SDK.Common;

namespace SDK.Api
{
	/// <summary>
	/// Interstitial ads through the network's client. Its callbacks are raised as AdLoaded, AdError
	/// and AdDismissed once setAdListener has been called.
	/// </summary>
	public class InterstitialAdControl : IAdListener
	{
		IntertitialAdClient client;

		public event EventHandler<AdListenerEventAgr> AdLoaded;
		public event EventHandler<AdListenerEventAgr> AdError;
		public event EventHandler<AdListenerEventAgr> AdDismissed;

		public InterstitialAdControl ()
		{
			client = new InterstitialClient (this);
		}

		public void setAdListener ()
		{
			client.setAdListener ();
		}

		public void loadAndShowAds (String param)
		{
			client.loadAndShowAds (param);
		}

		public void showAds (String param)
		{
			client.showAds (param);
		}

		public void showTest (String str)
		{
			client.showTest (str);
		}

		void IAdListener.onLoaded (String param)
		{
			AdLoaded?.Invoke (this, new AdListenerEventAgr (param));
		}

		void IAdListener.onError (String param, String error)
		{
			// The client's error text is dropped; handlers learn only which placement failed.
			AdError?.Invoke (this, new AdListenerEventAgr (param));
		}

		void IAdListener.onDismissed (String param)
		{
			AdDismissed?.Invoke (this, new AdListenerEventAgr (param));
		}
	}
}
