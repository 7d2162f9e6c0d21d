/*
 * Keeps the IConfigManager given to it for an option window.
 */
using MjLib;

namespace VALSALIN.Modules
{
    /// <summary>
    /// 설정 창 보조
    /// </summary>
    public class OptionWindowHelper
    {
        private readonly IConfigManager m_cfgForm;

        public OptionWindowHelper(IConfigManager _cfgForm)
        {
            m_cfgForm = _cfgForm;
        }
    }
}
