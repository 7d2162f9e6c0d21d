// Stand-in for the maker's MjLib library (not available). The program's stored secrets stay hidden:
// this decodes nothing and hands the stored value on unchanged.
namespace MjLib
{
    public static class Crypto
    {
        public static string DecryptAES128(string _sValue, string _sKey)
        {
            return _sValue;
        }
    }
}
