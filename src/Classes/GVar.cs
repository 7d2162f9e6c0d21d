using MjLib.DB;

namespace VALSALIN
{
    /// <summary>
    /// 프로그램 전역 변수
    /// </summary>
    public static class GVar
    {
        /// <summary>
        /// 저장된 비밀번호 복호화 키
        /// </summary>
        public const string CRYPT_KEY = "<CRYPT_KEY>";

        /// <summary>
        /// 프로그램(본사) DB
        /// </summary>
        public static Database Db;

        /// <summary>
        /// options 테이블의 설정
        /// </summary>
        public static ConfigDB ConfigDB;

        public static LoginUserInfo LoginUser;

        /// <summary>
        /// 볼 단위 사용
        /// </summary>
        public static bool IsBowlUse;

        /// <summary>
        /// 박스 단위 사용
        /// </summary>
        public static bool IsBoxUse;

        /// <summary>
        /// 옵션 읽기 (프로그램 시작시)
        /// </summary>
        public static void LoadOptions()
        {
            ConfigDB = new ConfigDB(Db);
            IsBowlUse = bool.Parse(ConfigDB.GetValue("IsBowlUse", bool.FalseString, true));
            IsBoxUse = bool.Parse(ConfigDB.GetValue("IsBoxUse", bool.FalseString, true));
        }
    }

    /// <summary>
    /// 로그인 사용자
    /// </summary>
    public class LoginUserInfo
    {
        public string UserID;

        /// <summary>
        /// 사업장코드 (1: 본사)
        /// </summary>
        public int OfficeCode;
    }
}
