/*
 * Row shape returned by the usp_OrderShipmentNotification procedure; OrderShipmentNotif turns each
 * row into one nested notification.
 */
namespace OrderShipmentNotification.App_Data
{
    using System;
    
    public partial class usp_OrderShipmentNotification_Result
    {
        public string purchaseOrderNumber { get; set; }
        /// <summary>
        /// Despite the name this is a single string, copied as-is into salesOrderNumber.
        /// </summary>
        public string SalesOrderArray { get; set; }
        /// <summary>
        /// Null is read as false when it is converted for the complete flags.
        /// </summary>
        public Nullable<bool> Completed { get; set; }
        /// <summary>
        /// Parsed into shipmentDestinationTypeType by member name; null or unrecognised text
        /// becomes Commercial.
        /// </summary>
        public string shipmentDestinationType { get; set; }
        public string shipFromAddress1 { get; set; }
        public string shipFromAddress2 { get; set; }
        public string shipFromAddress3 { get; set; }
        public string shipFromCity { get; set; }
        public string shipFromRegion { get; set; }
        public string shipFromPostalCode { get; set; }
        public string shipFromCountry { get; set; }
        public string shipToAddress1 { get; set; }
        public string shipToAddress2 { get; set; }
        public string shipToAddress3 { get; set; }
        public string shipToCity { get; set; }
        public string shipToRegion { get; set; }
        public string shipToPostalCode { get; set; }
        public string shipToCountry { get; set; }
        public string trackNo { get; set; }
        public Nullable<System.DateTime> shipDate { get; set; }
        public string shipmethod { get; set; }
    }
}
