/*
 * Customer record used for authentication: a request's id is matched against Email, Password is
 * compared, and CustomerNumber is passed to the shipment query.
 */
using System;

namespace OrderShipmentNotification
{
    public class tbl_Customer
    {
        public int id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string CompanyName { get; set; }
        public string Phone { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
