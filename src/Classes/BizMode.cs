namespace VALSALIN
{
    /// <summary>
    /// 거래처 구분 (customers.biztype 과 같은 번호)
    /// </summary>
    public enum BizMode
    {
        SALE = 0,
        BUY = 1,
        BOTH = 2
    }
}
