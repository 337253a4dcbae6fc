/// <summary>
/// 上传的玩家数据，由Tools.GetUserUploadData生成
/// </summary>
public class UserUploadData
{
    /// <summary>
    /// Plain fields with no checks; each starts at its type's default (null, 0 or 0f).
    /// </summary>
    public string UserID;
    public int LevelIndex;
    public int DeadTimes;
    public float GameTime;
}
