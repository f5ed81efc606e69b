namespace NetCheck
{
    /// <summary>
    /// メッセージのエラーレベル
    /// </summary>
    public enum ErrorLevelType
    {
        /// <summary>チェック内容（通常）</summary>
        Normal = 0,
        チェック内容 = Normal,
        /// <summary>アドバイス（警告）</summary>
        Warwarning = 1,
        アドバイス = Warwarning,
        /// <summary>エラー</summary>
        Error = 2,
        エラー = Error
    }
}
