/// <summary>
/// 语言类型，枚举名即I2的语言名，整数值存在PlayerPrefs里
/// </summary>
public enum LanguageType
{
    Chinese,
    English,
    French,
    German,
    Russian,
    Italian,
    Japanese
}
