using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace DortaTia.Entities
{
    /// <summary>
    /// The shipments database, PostgreSQL, reached through the connection string "FedexModel" of
    /// the calling program's .config. Shipments.sql beside this file creates its table.
    /// </summary>
    public class FedexModel : DbContext
    {
        public DbSet<Shipment> Shipments { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["FedexModel"].ConnectionString);
        }
    }
}
