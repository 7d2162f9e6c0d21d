// Stand-in for the maker's MjLib library (not available): the settings store that screens keep their values in.
namespace MjLib
{
    /// <summary>
    /// 화면별 설정 저장소
    /// </summary>
    public interface IConfigManager
    {
        string GetID();

        string GetValue(string _sKey, string _sDefault);

        void SetValue(string _sKey, string _sValue);
    }
}
