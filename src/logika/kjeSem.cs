namespace WindowsPhoneGame1.logika
{
    /// <summary>
    /// The page that Game1 draws and that takes the taps.
    /// </summary>
    enum kjeSem
    {
        splashScreen,
        meni,
        nastavitve,
        igra,
        kontinenti,
        konecIgre
    }
}
