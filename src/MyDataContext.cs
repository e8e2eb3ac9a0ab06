/*
 * LINQ to SQL data context that passes the connection string to DataContext and exposes the Player
 * rows as the Players table.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WindowsPhoneGame1
{
    public class MyDataContext : DataContext
    {
        public MyDataContext(string connectionString)
            : base(connectionString)
        { }

        public Table<Player> Players
        {
            get
            {
                return this.GetTable<Player>();
            }
        }
    }
}
