/*
 * Names four states: MAIN, GAME, HIGHSCORES and INSTRUCTIONS.
 */
namespace WindowsPhoneGame1
{
    enum Status
    {
        MAIN,
        GAME,
        HIGHSCORES,
        INSTRUCTIONS
    }
}
