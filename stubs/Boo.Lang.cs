// A stand-in for Boo's runtime library, not the library: only the member that src/ calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's + on text and a value: the two joined as text.
		public static string op_Addition(string text, object value)
		{
			return text + value;
		}
	}
}
