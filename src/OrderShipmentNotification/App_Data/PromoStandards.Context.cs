/*
 * Entity Framework database-first context that exposes two tables as sets and wraps one stored
 * procedure whose rows are materialized into usp_OrderShipmentNotification_Result.
 * OrderShipmentNotif creates one instance, calls the procedure, writes a log row through tbl_zLogs
 * and then disposes it.
 */
namespace OrderShipmentNotification.App_Data
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    
    public partial class PromoStandardEntities : DbContext
    {
        /// <summary>
        /// Resolves the connection string named PromoStandardEntities from the application
        /// configuration.
        /// </summary>
        public PromoStandardEntities()
            : base("name=PromoStandardEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from the mapping files, so any attempt to build it by code-first
            // conventions fails here.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<tbl_zLogs> tbl_zLogs { get; set; }
        public virtual DbSet<tbl_Promostandard> tbl_Promostandard { get; set; }
    
        public virtual ObjectResult<usp_OrderShipmentNotification_Result> usp_OrderShipmentNotification(string referenceNumber, Nullable<System.DateTime> shipmentDateTimeStamp, string queryType, string custNo)
        {
            // A null argument becomes a typed parameter without a value, so the procedure receives
            // a database NULL instead of the call failing.
            var referenceNumberParameter = referenceNumber != null ?
                new ObjectParameter("referenceNumber", referenceNumber) :
                new ObjectParameter("referenceNumber", typeof(string));
    
            var shipmentDateTimeStampParameter = shipmentDateTimeStamp.HasValue ?
                new ObjectParameter("shipmentDateTimeStamp", shipmentDateTimeStamp) :
                new ObjectParameter("shipmentDateTimeStamp", typeof(System.DateTime));
    
            var queryTypeParameter = queryType != null ?
                new ObjectParameter("queryType", queryType) :
                new ObjectParameter("queryType", typeof(string));
    
            var custNoParameter = custNo != null ?
                new ObjectParameter("custNo", custNo) :
                new ObjectParameter("custNo", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<usp_OrderShipmentNotification_Result>("usp_OrderShipmentNotification", referenceNumberParameter, shipmentDateTimeStampParameter, queryTypeParameter, custNoParameter);
        }
    }
}
