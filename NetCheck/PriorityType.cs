namespace NetCheck
{
    /// <summary>
    /// メッセージの優先度
    /// </summary>
    public enum PriorityType
    {
        /// <summary>正常</summary>
        正常,
        /// <summary>IPレベルの問題</summary>
        Ip,
        /// <summary>TCPレベルの問題</summary>
        Tcp,
        /// <summary>原因の可能性が大きい</summary>
        可能性大,
        /// <summary>原因の可能性が小さい</summary>
        可能性小,
        /// <summary>原因が類推できる</summary>
        類推可能,
        /// <summary>擬似体験</summary>
        擬似体験
    }
}
