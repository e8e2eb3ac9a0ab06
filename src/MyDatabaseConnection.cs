/*
 * Wraps the local database in isolated storage: the constructor creates the database if it does
 * not exist, and each method opens its own MyDataContext and disposes it afterwards. getTopFive
 * reads the highest scores and addPlayer stores one new score.
 */
using System.Linq;
using System.Collections.Generic;

namespace WindowsPhoneGame1
{
    public class MyDatabaseConnection
    {
        private string conString = "isostore:/database.sdf";
        
        public MyDatabaseConnection()
        {
            using (MyDataContext db = new MyDataContext(conString))
            {
                if (!db.DatabaseExists())
                {
                    db.CreateDatabase();
                }
            }
        }

        public Dictionary<int, Player> getTopFive()
        {
            Dictionary<int, Player> result = new Dictionary<int, Player>();

            List<Player> players = null;

            using (MyDataContext db = new MyDataContext(conString))
            {
                var query = from p in db.Players
                            orderby p.score descending
                            select p;

                // Take is part of the query, so at most five rows come back; equal scores have no
                // defined order.
                var tops = query.Take(5);

                players = tops.ToList();

                // Keys are ranks from 1; three players give keys 1, 2 and 3, and an empty table
                // gives an empty dictionary.
                for (int i = 1; i <= players.Count; i++)
                {
                    result.Add(i, players[i-1]);
                }
            }

            return result;
        }

        public void addPlayer(string name, int score)
        {
            Player p = new Player();
            p.name = name;
            p.score = score;

            using (MyDataContext db = new MyDataContext(conString))
            {
                // playerId is left for the database to generate on SubmitChanges.
                db.Players.InsertOnSubmit(p);
                db.SubmitChanges();
            }
        }
    }
}
