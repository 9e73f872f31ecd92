/*
 * Numbers six languages from one upward, keeping zero for NotSet.
 */
namespace MelbeNor.Language
{
    public enum LanguageType
    {
        /// <summary>
        /// A default-initialized field holds this value.
        /// </summary>
        NotSet = 0x0,
        EnglishUK = 0x1,
        EnglishUS = 0x2,
        French = 0x3,
        Dutch = 0x4,
        Spanish = 0x5,
        Portugues = 0x6
    }
}
