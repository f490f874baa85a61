/*
 * Entity row for tbl_zLogs; InsertLogs adds one per service call with parameters, result text,
 * caller email and IP.
 */
namespace OrderShipmentNotification.App_Data
{
    using System;
    
    public partial class tbl_zLogs
    {
        public int id { get; set; }
        public string Web_Service { get; set; }
        public string Logs { get; set; }
        public string Parameters { get; set; }
        public string CustomerEmail { get; set; }
        public string IP_Source { get; set; }
        public System.DateTime Date_Created { get; set; }
    }
}
