// Stand-in for the script runtime's services (its package is not served): the one operator the game uses.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, int rhs) { return lhs + rhs; }
    }
}
