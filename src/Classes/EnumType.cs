namespace VALSALIN.Classes
{
    /// <summary>
    /// 공통 구분값
    /// </summary>
    public class EnumType
    {
        #region 테이블 구분
        public const int Customers = 1;
        public const int Customer_Begin_Balance = 2;
        public const int Account_Cust = 3;
        #endregion

        /// <summary>
        /// 거래 구분 (거래처 biztype 과 같은 번호)
        /// </summary>
        public enum PayType
        {
            Sale = 0,
            Buy = 1
        }
    }
}
