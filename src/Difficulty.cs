/*
 * Names three difficulty levels: EASY, NORMAL and HARD.
 */
namespace WindowsPhoneGame1
{
    public enum Difficulty
    {
        EASY,
        NORMAL,
        HARD
    }
}
