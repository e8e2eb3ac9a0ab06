namespace WindowsPhoneGame1
{
    /// <summary>
    /// The three phases of a turn: place the reserve, attack, move soldiers.
    /// </summary>
    enum fazaIgre
    {
        okrepitve,
        napadanje,
        fortifikacija
    }
}
