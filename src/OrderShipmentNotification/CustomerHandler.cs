/*
 * Entity Framework context that maps tbl_Customer to the table dbo.tbl_Customer, opening the
 * connection string named CustomerHandler in configuration.
 */
using System.Data.Entity;

namespace OrderShipmentNotification
{
    public class CustomerHandler : DbContext
    {
        public CustomerHandler()
            : base("name=CustomerHandler")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<tbl_Customer>().ToTable("tbl_Customer", "dbo");
        }

        public virtual DbSet<tbl_Customer> tbl_Customer { get; set; }
    }
}
