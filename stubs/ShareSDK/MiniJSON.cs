// Stand-in for the MiniJSON encoder that comes with ShareSDK; it hands on to the LitJson package.
using LitJson;

namespace cn.sharesdk.unity3d
{
	public static class MiniJSON
	{
		public static string jsonEncode(object json)
		{
			return JsonMapper.ToJson(json);
		}
	}
}
