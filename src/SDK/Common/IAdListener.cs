/*
 * Callbacks for ad load, error and dismissal, each tagged with its param.
 */
using System;

namespace SDK.Common
{
	internal interface IAdListener
	{
		void onLoaded(String param);
		void onError(String param, String error);
		void onDismissed(String param);

	}
}
