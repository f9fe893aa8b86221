/*
 * Callbacks for SDK completion, with a code and string, and errors.
 */
using System;

namespace SDK.Common
{
	internal interface ISDKListener
	{
		void onFinish(int intfinish, String str);
		void onError(String str);
	}
}
