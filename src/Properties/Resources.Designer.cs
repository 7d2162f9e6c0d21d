namespace VALSALIN.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Resources.resx 의 문자열
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("VALSALIN.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// 변경된 내용이 저장되지 않았습니다. 저장하지 않고 닫으시겠습니까?
        /// </summary>
        internal static string MSG_NOT_SAVED_CLOSE
        {
            get { return ResourceManager.GetString("MSG_NOT_SAVED_CLOSE", Culture); }
        }

        /// <summary>
        /// 저장되었습니다.
        /// </summary>
        internal static string MSG_SAVE_SUCC
        {
            get { return ResourceManager.GetString("MSG_SAVE_SUCC", Culture); }
        }
    }
}
