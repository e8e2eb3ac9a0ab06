/*
 * Maps one high-score row with a database-generated id and orders players by score descending,
 * then name ascending. CompareTo returns -1 when this player scores higher, so a sort puts the
 * best score first.
 */
using System;
using System.Data.Linq.Mapping;

namespace WindowsPhoneGame1
{
    [Table]
    public class Player : IComparable<Player>
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int playerId { get; set; }
        [Column(CanBeNull = false)]
        public string name { get; set; }
        [Column(CanBeNull = false)]
        public int score { get; set; }

        public int CompareTo(Player other)
        {
            if (score > other.score) return -1;
            if (other.score > score) return 1;
            return name.CompareTo(other.name);
        }
    }
}
