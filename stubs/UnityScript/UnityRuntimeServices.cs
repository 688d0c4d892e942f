// Stand-in for the UnityScript runtime (UnityScript.Lang) that converted scripts call.
namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static System.Collections.IEnumerator GetEnumerator(object obj) { return ((System.Collections.IEnumerable)obj).GetEnumerator(); }
	}
}
