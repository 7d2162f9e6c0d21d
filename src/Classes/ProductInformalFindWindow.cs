namespace VALSALIN
{
    /// <summary>
    /// 상품 검색 (ModProdFindInformal 로 검색할 때의 조건만 가짐)
    /// </summary>
    public class ProductInformalFindWindow
    {
        /// <summary>
        /// 상품 검색 조건
        /// </summary>
        public class Params
        {
            /// <summary>검색어</summary>
            public string FindText;
            /// <summary>바코드로 검색</summary>
            public bool IsGetByBarCode;
            /// <summary>사업장코드 (0 이하: 본사)</summary>
            public int Ocode;
            /// <summary>창고코드</summary>
            public int Scode = 1;
            /// <summary>거래처코드</summary>
            public int Ccode;
            /// <summary>거래처 구분</summary>
            public BizMode BizMode;
            /// <summary>행사번호 (-1: 행사 아님)</summary>
            public int Event_Nidx = -1;
            /// <summary>숨김 상품 포함</summary>
            public bool IsShowHiddenData;
            /// <summary>세트 상품 포함</summary>
            public bool IsShowSetData;
            /// <summary>박스 상품 포함</summary>
            public bool IsShowBoxData;
            /// <summary>수량 기본값 0</summary>
            public bool IsQtyDefaultZero;
            /// <summary>세트 상품을 구성품으로 풀어서 입력</summary>
            public bool IsProdSetMulti;
            /// <summary>세트 상품 입력 불가</summary>
            public bool IsProdSetNoSelect;

            public Params(string _sFindText)
            {
                FindText = _sFindText;
            }
        }
    }
}
