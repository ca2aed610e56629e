/*
 * Lists six interface languages numbered from 0, English first, Japanese last.
 */
namespace FlickHockey
{
    public enum UILanguage
    {
        English = 0,
        French,
        Italian,
        German,
        Spanish,
        Japanese,
    }
}
