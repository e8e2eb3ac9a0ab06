/*
 * Names four item colours: BLUE, YELLOW, RED and PURPLE.
 */
namespace WindowsPhoneGame1
{
    enum Item
    {
        BLUE,
        YELLOW,
        RED,
        PURPLE
    }
}
