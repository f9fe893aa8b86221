using System;

namespace SDK.Api
{
	/// <summary>
	/// The placement param of an ad callback.
	/// </summary>
	public class AdListenerEventAgr : EventArgs
	{
		public String param;

		public AdListenerEventAgr (String param)
		{
			this.param = param;
		}
	}
}
