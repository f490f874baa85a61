/*
 * Plain row shape with one property per column of a shipment-tracking result: order numbers,
 * ship-to contact and address, weights and box sizes, costs, carrier tracking, email status and
 * billing accounts. It carries no behaviour.
 */
using System;

namespace OrderShipmentNotification.App_Data
{
    public class f_DEVusp_OrderShipmentNotification_Result
    {
        /// <summary>
        /// Unlike the weight, size and cost members, lineid is a plain int, so it defaults to 0
        /// when unset.
        /// </summary>
        public int lineid { get; set; }
        public string voided { get; set; }
        public string custno { get; set; }
        public string contno { get; set; }
        public string pono { get; set; }
        public string sono { get; set; }
        public string jobname { get; set; }
        public string personalization { get; set; }
        public string company { get; set; }
        public string contact { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string address3 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string country { get; set; }
        /// <summary>
        /// Weights, box dimensions and amounts are nullable doubles, so a missing value reads as
        /// null rather than 0 and needs a HasValue check before arithmetic.
        /// </summary>
        public Nullable<double> billableweight { get; set; }
        public Nullable<double> actualweight { get; set; }
        public Nullable<double> boxheight { get; set; }
        public Nullable<double> boxwidth { get; set; }
        public Nullable<double> boxdepth { get; set; }
        public Nullable<double> billamount { get; set; }
        public Nullable<double> actualcost { get; set; }
        public string trackno { get; set; }
        public string carrier { get; set; }
        public string shipmethod { get; set; }
        /// <summary>
        /// The three dates are nullable as well, and stay null until set.
        /// </summary>
        public Nullable<System.DateTime> shipdate { get; set; }
        public string emailaddress { get; set; }
        public string emailed { get; set; }
        public Nullable<System.DateTime> emaildate { get; set; }
        public string fromaccount { get; set; }
        public string thirdpartyacct { get; set; }
        public string facility { get; set; }
        public string refno { get; set; }
        public string rawrefnodata { get; set; }
        public string billdutyandtaxto { get; set; }
        public Nullable<System.DateTime> dateTracked { get; set; }
        public string billtranspoto { get; set; }
    }
}
