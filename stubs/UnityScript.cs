// Stand-ins for the UnityScript and Boo runtimes that the scripts were converted from: only what they call.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array array) => array.Length;
    }
}

namespace Boo.Lang.Runtime
{
    public class RuntimeServices
    {
    }
}
