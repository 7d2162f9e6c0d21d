namespace VALSALIN.MainSystem
{
    /// <summary>
    /// 종료 창에서 선택한 버튼
    /// </summary>
    public enum RetunBackupType
    {
        CANCEL,
        SERVERBACKUP,
        HARDBACKUP,
        EXIT
    }
}
