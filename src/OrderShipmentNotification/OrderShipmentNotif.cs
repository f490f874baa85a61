/*
 * Implements the order shipment notification operation: it checks the version and the caller's id
 * and password against customer records, runs the shipment procedure for the caller's customer
 * number, and reshapes each returned row into the nested notification response. Failures inside
 * the main try block become an errorMessage with a numeric code instead of a fault. Each handled
 * call, successful or not, writes one log row with the request parameters and caller IP before
 * both database contexts are disposed. SendErrors separately builds and mails an HTML report of an
 * exception.
 */
using OrderShipmentNotification.App_Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Net;
using System.Web;
using PromoStandards.InventoryService.Contract.v1;


namespace OrderShipmentNotification
{
    public class OrderShipmentNotif : OrderShipmentNotificationService
    {
        /// <summary>
        /// Both contexts live for the instance and are disposed at the end of
        /// getOrderShipmentNotification, so the instance cannot serve a second call with them.
        /// </summary>
        PromoStandardEntities db = new PromoStandardEntities();
        CustomerHandler customerDb = new CustomerHandler();

        public getOrderShipmentNotificationResponse1 getOrderShipmentNotification(getOrderShipmentNotificationRequest1 request)
        {
            GetOrderShipmentNotificationResponse GetOrderShipmentNotificationResponse = new GetOrderShipmentNotificationResponse();
            GetOrderShipmentNotificationResponseOrderShipmentNotification[] OSNResponse = null;
            GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrder[] objSalesOrderArray;
            GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocation[] objShipmentLocationArray;
            GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipToAddress[] objShipToAddressArray;
            GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipFromAddress[] objShipFromAddressArray;
            GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationPackage[] objPackageArray;


            // objError is shared by all validation branches; a code still at 0 is how the catch
            // block tells an unexpected exception from a deliberate one.
            errorMessage objError = new errorMessage();
            List<tbl_Customer> tbl_custs = null;
            // Replaced by the exception message on any failure, so the log row records either
            // Success or the reason.
            string logStatus = "Success";

            GetOrderShipmentNotificationRequestQueryType objQueryType = request.GetOrderShipmentNotificationRequest.queryType;
            // A timestamp whose date part is DateTime.MinValue, such as the default of an unset
            // non-nullable DateTime, is replaced by the current time; any other value, time of day
            // included, is kept.
            DateTime _ShipmentDate = request.GetOrderShipmentNotificationRequest.shipmentDateTimeStamp.Date == DateTime.MinValue ? DateTime.Now : request.GetOrderShipmentNotificationRequest.shipmentDateTimeStamp;

            // Built before validation so that rejected requests are also logged with what they
            // sent; the password is left out.
            string param = string.Format("wsVersion: {0} | ID: {1} | Reference Number: {2} | Shipdate: {3} | QueryType: {4}", request.GetOrderShipmentNotificationRequest.wsVersion, request.GetOrderShipmentNotificationRequest.id, request.GetOrderShipmentNotificationRequest.referenceNumber, _ShipmentDate, objQueryType.ToString());
            
            try
            {
                // Only a wsVersion of exactly "1.0.0" proceeds; anything else, null included,
                // yields code 115.
                if (request.GetOrderShipmentNotificationRequest.wsVersion == "1.0.0")
                {
                    // A missing id stops the call with code 110 before any lookup.
                    if (request.GetOrderShipmentNotificationRequest.id != null)
                    {
                        // Customers are matched by Email against the request id; when there are
                        // duplicates, only the first match's password is checked.
                        tbl_custs = customerDb.tbl_Customer.Where(c => c.Email == request.GetOrderShipmentNotificationRequest.id).ToList();
                        if (tbl_custs.Count == 0)
                        {
                            objError.code = 100;
                            objError.description = "ID " + request.GetOrderShipmentNotificationRequest.id + " not found.";
                            GetOrderShipmentNotificationResponse.errorMessage = objError;
                            // Thrown into this method's own catch, which keeps code 100 because it
                            // is non-zero and logs the description.
                            throw new Exception(objError.description);
                        }
                        else if (tbl_custs[0].Password != request.GetOrderShipmentNotificationRequest.password)
                        {
                            objError.code = 105;
                            objError.description = "Authentication Credentials failed";
                            GetOrderShipmentNotificationResponse.errorMessage = objError;
                            throw new Exception(objError.description);
                        }
                    }
                    else
                    {
                        objError.code = 110;
                        objError.description = "Authentication Credential Required";
                        GetOrderShipmentNotificationResponse.errorMessage = objError;
                        throw new Exception(objError.description);
                    }
                }
                else { 
                    objError.code = 115;
                    objError.description = "wsVersion not found";
                    GetOrderShipmentNotificationResponse.errorMessage = objError;
                    throw new Exception(objError.description);
                }
                // Query types 1 to 3 pass; type 4 is rejected with code 300.
                if (request.GetOrderShipmentNotificationRequest.queryType == GetOrderShipmentNotificationRequestQueryType.Item4)
                {
                    objError.code = 300;
                    objError.description = "queryType not found";
                    GetOrderShipmentNotificationResponse.errorMessage = objError;
                    throw new Exception(objError.description);
                }

                


                // i indexes the parallel arrays below in step with the rows.
                int i = 0;
                string _customerNumber = "",  _referenceNumber = "";
                // When a '|' is present only the part before the first one is used: "SO123|X" and
                // "SO123|" both give "SO123", while "SO123" is passed whole. A null reference
                // number goes through as null.
                var referenceArray = (request.GetOrderShipmentNotificationRequest.referenceNumber ?? "").Split('|');
                // tbl_custs has at least one entry here, since every path without a match has
                // already thrown.
                _customerNumber = tbl_custs[0].CustomerNumber;
                if(referenceArray.Length > 1)
                {
                    _referenceNumber = referenceArray[0];
                }else
                {
                    _referenceNumber = request.GetOrderShipmentNotificationRequest.referenceNumber;
                }
                // The enum is passed by its member name, so query type "2" reaches the procedure
                // as "Item2", not "2".
                var RefnoArray = db.usp_OrderShipmentNotification(_referenceNumber, _ShipmentDate, objQueryType.ToString(), _customerNumber).ToList();
                // An empty result is treated as an error (301) rather than returned as an empty
                // array.
                if (RefnoArray.Count == 0)
                {
                    objError.code = 301;
                    objError.description = "reference number not found";
                    GetOrderShipmentNotificationResponse.errorMessage = objError;
                    throw new Exception(objError.description);
                }

                // All six arrays have one slot per row. Each row builds one complete chain, so
                // rows sharing a purchase order are not merged, and each row yields its own
                // notification with one sales order, location and package.
                OSNResponse = new GetOrderShipmentNotificationResponseOrderShipmentNotification[RefnoArray.Count];
                objSalesOrderArray = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrder[RefnoArray.Count];
                objShipmentLocationArray = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocation[RefnoArray.Count];
                objShipToAddressArray = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipToAddress[RefnoArray.Count];
                objShipFromAddressArray = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipFromAddress[RefnoArray.Count];
                objPackageArray = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationPackage[RefnoArray.Count];

                // Empty ship-from fields, and empty or single-space ship-to fields, become the
                // literal text N\A; null values pass through unchanged, and address4 is always
                // N\A. A null Completed converts to false. A destination type that does not parse
                // becomes Commercial, while a numeric string such as "1" parses by value to
                // Residential. A null shipDate becomes DateTime.MinValue.
                foreach (var r in RefnoArray)
                {
                    //Packages
                    objPackageArray[i] = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationPackage() { trackingNumber = r.trackNo, shipmentMethod = r.shipmethod, shipmentDate = r.shipDate.GetValueOrDefault() };
                    //ShipFromAddress
                    objShipFromAddressArray[i] = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipFromAddress(){ address1 = r.shipFromAddress1 == "" ? "N\\A" : r.shipFromAddress1, address2 = r.shipFromAddress2 == "" ? "N\\A" : r.shipFromAddress2, address3 = r.shipFromAddress3 == "" ? "N\\A" : r.shipFromAddress3, address4 = "N\\A", city = r.shipFromCity == "" ? "N\\A" : r.shipFromCity, country = r.shipFromCountry == "" ? "N\\A" : r.shipFromCountry, postalCode = r.shipFromPostalCode == "" ? "N\\A" : r.shipFromPostalCode, region = r.shipFromRegion == "" ? "N\\A" : r.shipFromRegion };
                    //ShipToAddress
                    objShipToAddressArray[i] = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocationShipToAddress(){ address1 = r.shipToAddress1 == "" ? "N\\A" : r.shipToAddress1 == " " ? "N\\A" : r.shipToAddress1, address2 = r.shipToAddress2 == "" ? "N\\A" : r.shipToAddress2 == " " ? "N\\A" : r.shipToAddress2, address3 = r.shipToAddress3 == "" ? "N\\A" : r.shipToAddress3 == " " ? "N\\A" : r.shipToAddress3, address4 = "N\\A", city = r.shipToCity == "" ? "N\\A" : r.shipToCity == " " ? "N\\A" : r.shipToCity, country = r.shipToCountry == "" ? "N\\A" : r.shipToCountry == " " ? "N\\A" : r.shipToCountry, postalCode = r.shipToPostalCode == "" ? "N\\A" : r.shipToPostalCode == " " ? "N\\A" : r.shipToPostalCode, region = r.shipToRegion == "" ? "N\\A" : r.shipToRegion == " " ? "N\\A" : r.shipToRegion };
                    //Shipment Location
                    objShipmentLocationArray[i] = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrderShipmentLocation() {  complete = Convert.ToBoolean(r.Completed), ShipFromAddress = new[] { objShipFromAddressArray[i] }, ShipToAddress = new[] { objShipToAddressArray[i] }, shipmentDestinationType = Enum.TryParse(r.shipmentDestinationType, out shipmentDestinationTypeType destinationType) ? destinationType : shipmentDestinationTypeType.Commercial, PackageArray = new[] { objPackageArray[i] } };
                    //SalesOrder
                    objSalesOrderArray[i] = new GetOrderShipmentNotificationResponseOrderShipmentNotificationSalesOrder() { salesOrderNumber = r.SalesOrderArray, complete = Convert.ToBoolean(r.Completed), ShipmentLocationArray = new[] { objShipmentLocationArray[i] } };
                    //Order Shipment Notification
                    OSNResponse[i] = new GetOrderShipmentNotificationResponseOrderShipmentNotification() { SalesOrderArray = new[] { objSalesOrderArray[i] }, purchaseOrderNumber = r.purchaseOrderNumber, complete = Convert.ToBoolean(r.Completed) };
                    i++;
                }
                // Set only when every row has been mapped; on any error the array stays null and
                // only errorMessage is returned.
                GetOrderShipmentNotificationResponse.OrderShipmentNotificationArray = OSNResponse;
            }
            catch (Exception e)
            {
                // A code of 0 means no validation branch set one, so the exception came from
                // elsewhere, such as a database call, and is reported generically as 999.
                if (objError.code == 0)
                {
                    objError.code = 999;
                    objError.description = "General Error —— Contact the System Service Provider.";
                    GetOrderShipmentNotificationResponse.errorMessage = objError;
                }
                // The log gets the real exception message even when the caller sees the generic
                // text.
                logStatus = e.Message;
            }
            // Logging runs on success and failure alike, and it must come before disposal because
            // InsertLogs saves through db.
            InsertLogs("Shipment Notification", logStatus, param, request.GetOrderShipmentNotificationRequest.id);
            db.Dispose();
            customerDb.Dispose();
            return new getOrderShipmentNotificationResponse1(GetOrderShipmentNotificationResponse);
        }

        /// <summary>
        /// Prefers the first entry of X-Forwarded-For, so "A, B" gives "A", and falls back to
        /// REMOTE_ADDR when the header is absent or empty. Requires a current HttpContext.
        /// </summary>
        protected string GetIPAddress()
        {
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (!string.IsNullOrEmpty(ipAddress))
            {
                string[] addresses = ipAddress.Split(',');
                if (addresses.Length != 0)
                {
                    return addresses[0];
                }
            }

            return context.Request.ServerVariables["REMOTE_ADDR"];
        }

        /// <summary>
        /// Builds an HTML report from the exception's message, source, target site, stack trace and
        /// inner exception, plus the given parameters and the current time. It then sends the
        /// report synchronously over SMTP on port 587 with fixed credentials; a send failure throws
        /// to the caller.
        /// </summary>
        public void SendErrors(Exception ex, string param)
        {

            var body = "";
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("errors@mailer.example", "WebApi Master");
            mail.To.Add("errors@mailer.example");
            mail.CC.Add("support@mailer.example");
            mail.Subject = "Web Api Error Report";
            mail.IsBodyHtml = true;

            body += "<div style='font-size:11px'>";
            body += "<div>Time: " + DateTime.Now.ToString() + "</div> <br/>";
            body += "<div><p>API: Order Shipment Notification</p></div>";
            body += "<div><p>Parameters: " + param + "</p></div> <br/>";
            body += "<div><p>Message: " + ex.Message + "</p><p>Source: " + ex.Source + "</p><p>TargetSite: " + ex.TargetSite + "</p></div> <br/>";
            body += "<div><p>Stack Trace: " + ex.StackTrace + "</p></div> <br/>";
            body += "<div><p>Inner Exception: " + ex.InnerException + "</p></div> <br/>";
            body += "</div>";

            mail.Body = body;

            SmtpClient smtpMail = new SmtpClient();
            smtpMail.Host = "smtp.emailsrvr.com";
            smtpMail.Port = 587;
            smtpMail.Credentials = new NetworkCredential("SMTP_USER_PLACEHOLDER", "SMTP_PASSWORD_PLACEHOLDER");
            smtpMail.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpMail.Send(mail);
        }

        /// <summary>
        /// Adds one tbl_zLogs row stamped with local time and the caller IP and saves it
        /// immediately, so each call commits its own log entry.
        /// </summary>
        public void InsertLogs(string webservice, string logs, string param, string email)
        {
            var tblzLogs = db.Set<tbl_zLogs>();
            tblzLogs.Add(new tbl_zLogs() { Web_Service = webservice, Logs = logs, Parameters = param, CustomerEmail = email, IP_Source = this.GetIPAddress(), Date_Created = DateTime.Now });
            db.SaveChanges();
        }
    }
}
