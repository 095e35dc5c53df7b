// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): no Java here, every call goes to the plain
// SDK stand-in Sdk.SdkStandIn, which answers by method name.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Sdk.SdkStandIn.Call(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Sdk.SdkStandIn.Call(methodName, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		// Only "getInstance" is called: the SDK's singleton.
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject();
		}
	}
}
