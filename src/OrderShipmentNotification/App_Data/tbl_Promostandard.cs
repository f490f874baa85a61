/*
 * Entity row for tbl_Promostandard pairing an ID with a year, database name, server name,
 * isdefault byte and facility.
 */
using System;

namespace OrderShipmentNotification.App_Data
{
    public partial class tbl_Promostandard
    {
        public int ID { get; set; }
        public Nullable<int> YEAR { get; set; }
        public string DatabaseName { get; set; }
        public string ServerName { get; set; }
        public Nullable<byte> isdefault { get; set; }
        public string facility { get; set; }
    }
}
