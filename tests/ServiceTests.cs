/*
 * Integration tests that send raw SOAP requests over HTTP to the running service and then check
 * both the XML replies and the rows the service writes to PostgreSQL. The static constructor seeds
 * one customer and three shipments before any test runs, and every key carries the random Run
 * prefix, so rows from earlier runs never match. Ask builds the envelope, Values reads reply
 * elements by local name, and Sql runs parameterized statements. The mail test plays a minimal
 * SMTP server and calls SendErrors directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Npgsql;
using OrderShipmentNotification;
using Xunit;

namespace Tests
{
    // Talks to the service that "./service.sh test" starts, as a SOAP client does, and to its database.
    public class ServiceTests
    {
        const string Url = "http://127.0.0.1:8080/OrderShipmentNotif.svc";
        const string Database = "Host=127.0.0.1;Database=promostandards;Username=promostandards;Password=promostandards";
        /// <summary>
        /// Eight hex digits taken from the 32-digit "N" form of a new Guid, so the seeded rows are
        /// different on each run.
        /// </summary>
        static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);
        static readonly string Email = Run + "@client.example";

        static ServiceTests()
        {
            // Password "secret" and customer number "C"+Run; the shipments below point to this
            // customer through custNo.
            Sql("INSERT INTO dbo.\"tbl_Customer\" (\"Email\", \"Password\", \"CustomerNumber\", \"DateCreated\") VALUES (@p0, 'secret', @p1, now())", Email, "C" + Run);
            const string insert = "INSERT INTO dbo.\"tbl_Shipments\" (\"custNo\", \"purchaseOrderNumber\", \"SalesOrderArray\", \"Completed\", \"shipFromAddress1\","
                + " \"shipToAddress1\", \"shipToAddress2\", \"trackNo\", \"shipDate\", \"shipmethod\") VALUES (@p0, @p1, @p2, true, '1 Mill Rd', '2 Oak St', '', @p3, @p4, 'Ground')";
            // The shipment the queries must find: PO, SO and tracking numbers all end in Run, and
            // it is dated 2026-01-15.
            Sql(insert, "C" + Run, "PO" + Run, "SO" + Run, "TRK" + Run, new DateTime(2026, 1, 15));
            // Dated 2020, so a query of type 3 for shipments since 2025-06-01 must leave it out,
            // while the 2026 one stays.
            Sql(insert, "C" + Run, "OLD" + Run, "OLD" + Run, "OLD" + Run, new DateTime(2020, 1, 15));
            // Has no ship date at all, for AnswersAShipmentThatHasNoShipDateYet.
            Sql(insert, "C" + Run, "NODATE" + Run, "NODATE" + Run, "NODATE" + Run, DBNull.Value);
        }

        static object Sql(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(Database))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (var i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                using (var reader = command.ExecuteReader())
                    return reader.Read() ? Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray() : null;
            }
        }

        /// <summary>
        /// A null id or reference leaves its element out of the request, which is how a missing id
        /// (code 110) is sent; the other values are pasted into the XML as given.
        /// </summary>
        static XDocument Ask(string wsVersion, string id, string password, int queryType, string reference, string since = null, string forwardedFor = null)
        {
            var request = "<wsVersion>" + wsVersion + "</wsVersion>" + (id == null ? "" : "<id>" + id + "</id>") + "<password>" + password + "</password>"
                + "<queryType>" + queryType + "</queryType>" + (reference == null ? "" : "<referenceNumber>" + reference + "</referenceNumber>")
                + (since == null ? "" : "<shipmentDateTimeStamp>" + since + "</shipmentDateTimeStamp>");
            using (var web = new WebClient())
            {
                web.Headers["Content-Type"] = "text/xml; charset=utf-8";
                web.Headers["SOAPAction"] = "\"getOrderShipmentNotification\"";
                if (forwardedFor != null)
                    web.Headers["X-Forwarded-For"] = forwardedFor;
                // Without an X-Forwarded-For header the service sees the loopback address, which
                // LogsEveryRequestWithTheCallersAddress relies on.
                return XDocument.Parse(web.UploadString(Url, "<s:Envelope xmlns:s='http://schemas.xmlsoap.org/soap/envelope/'><s:Body>"
                    + "<GetOrderShipmentNotificationRequest xmlns='http://www.promostandards.org/WSDL/OrderShipmentNotificationService/1.0.0/'>"
                    + request + "</GetOrderShipmentNotificationRequest></s:Body></s:Envelope>"));
            }
        }

        /// <summary>
        /// Matching on the local name alone ignores namespace prefixes; matches come back in
        /// document order, so address1 gives the ship-from address before the ship-to address.
        /// </summary>
        static string[] Values(XDocument answer, string name)
        {
            return answer.Descendants().Where(e => e.Name.LocalName == name).Select(e => e.Value).ToArray();
        }

        [Theory]
        [InlineData(1, "PO", null)]
        [InlineData(2, "SO", null)]
        [InlineData(3, "", "2025-06-01T00:00:00")]
        [InlineData(3, null, "2025-06-01T00:00:00")]
        public void AnswersTheSeededShipmentForEachQueryType(int queryType, string reference, string since)
        {
            // For query types 1 and 2 a reference such as "PO"+Run becomes "PO1a2b3c4d|other", and
            // only the seeded shipment may come back; for type 3 the empty or null reference is
            // sent unchanged.
            var answer = Ask("1.0.0", Email, "secret", queryType, string.IsNullOrEmpty(reference) ? reference : reference + Run + "|other", since);

            Assert.Empty(Values(answer, "errorMessage"));
            Assert.Equal(new[] { "PO" + Run }, Values(answer, "purchaseOrderNumber"));
            Assert.Equal(new[] { "SO" + Run }, Values(answer, "salesOrderNumber"));
            Assert.Equal(new[] { "TRK" + Run }, Values(answer, "trackingNumber"));
            Assert.Equal(new[] { "2026-01-15T00:00:00" }, Values(answer, "shipmentDate"));
            Assert.Equal(new[] { "1 Mill Rd", "2 Oak St" }, Values(answer, "address1"));
            // The seeded empty shipToAddress2 is expected back as N\A; the doubled backslash is C#
            // escaping.
            Assert.Equal(new[] { "N\\A" }, Values(answer, "address2"));
        }

        [Fact]
        public void AnswersAShipmentThatHasNoShipDateYet()
        {
            var answer = Ask("1.0.0", Email, "secret", 1, "NODATE" + Run);

            Assert.Empty(Values(answer, "errorMessage"));
            Assert.Equal(new[] { "NODATE" + Run }, Values(answer, "trackingNumber"));
        }

        [Theory]
        [InlineData(115, "2.0.0", "known", "secret", 1, "PO")]
        [InlineData(110, "1.0.0", null, "secret", 1, "PO")]
        [InlineData(100, "1.0.0", "unknown", "secret", 1, "PO")]
        [InlineData(105, "1.0.0", "known", "wrong", 1, "PO")]
        [InlineData(300, "1.0.0", "known", "secret", 4, "PO")]
        [InlineData(301, "1.0.0", "known", "secret", 1, "NONE")]
        public void RefusesWithItsCode(int code, string wsVersion, string id, string password, int queryType, string reference)
        {
            // "known" becomes the seeded email, null omits the id, and any other id becomes
            // "nobody"+Run, which has no customer; reference "NONE"+Run matches no shipment (301),
            // and queryType 4 is out of range (300).
            var answer = Ask(wsVersion, id == "known" ? Email : id == null ? null : "nobody" + Run, password, queryType, reference + Run);

            Assert.Equal(new[] { code.ToString() }, Values(answer, "code"));
            Assert.Empty(Values(answer, "purchaseOrderNumber"));
        }

        [Fact]
        public void LogsEveryRequestWithTheCallersAddress()
        {
            Ask("1.0.0", Email, "secret", 1, "PO" + Run, forwardedFor: "192.0.2.7, 198.51.100.1");
            // Other tests also log under this email, so the newest row (highest id) is the one for
            // the request just sent.
            var answered = (object[])Sql("SELECT \"Web_Service\", \"Logs\", \"Parameters\", \"IP_Source\" FROM dbo.\"tbl_zLogs\" WHERE \"CustomerEmail\" = @p0 ORDER BY id DESC LIMIT 1", Email);
            Assert.Equal(new object[] { "Shipment Notification", "Success" }, answered.Take(2));
            Assert.StartsWith("wsVersion: 1.0.0 | ID: " + Email + " | Reference Number: PO" + Run + " | Shipdate: ", (string)answered[2]);
            // The log is expected to write query type 1 as "Item1".
            Assert.EndsWith(" | QueryType: Item1", (string)answered[2]);
            Assert.Equal("192.0.2.7", answered[3]);

            Ask("1.0.0", "nobody" + Run, "secret", 1, "PO");
            var refused = (object[])Sql("SELECT \"Logs\", \"IP_Source\" FROM dbo.\"tbl_zLogs\" WHERE \"CustomerEmail\" = @p0", "nobody" + Run);
            Assert.Equal(new object[] { "ID nobody" + Run + " not found.", "127.0.0.1" }, refused);
        }

        [Fact]
        public async Task SendErrorsMailsTheReport()
        {
            // SendErrors is expected to send mail through port 587 on this host, so the listener
            // must be started before the call below.
            var listener = new TcpListener(IPAddress.Loopback, 587);
            listener.Start();
            // Answers 220 on connect, then 250 to each command and 354 to DATA, and keeps every
            // line it receives so the test can search the whole conversation.
            var received = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    var mail = new StringBuilder();
                    var data = false;
                    writer.WriteLine("220 localhost");
                    for (var line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                    {
                        mail.AppendLine(line);
                        // While in DATA, message lines are recorded without a reply until the lone
                        // "." that ends the message, which gets 250.
                        if (data && line != ".")
                            continue;
                        writer.WriteLine(line.StartsWith("DATA") ? "354 go on" : "250 OK");
                        // Set after the reply, so the "." line turns data mode off again because
                        // it does not start with DATA.
                        data = line.StartsWith("DATA");
                    }
                    writer.WriteLine("221 bye");
                    return mail.ToString();
                }
            });

            // Runs synchronously on this thread while the task serves the SMTP side; the await
            // then yields the full transcript.
            new OrderShipmentNotif().SendErrors(new InvalidOperationException("Lost the database"), "wsVersion: 1.0.0 | ID: someone");
            var message = await received;
            // Frees port 587 for later runs.
            listener.Stop();

            // The sender address is also expected among the recipients, next to the support
            // address in Cc.
            Assert.Contains("MAIL FROM:<errors@mailer.example>", message);
            Assert.Contains("RCPT TO:<errors@mailer.example>", message);
            Assert.Contains("RCPT TO:<support@mailer.example>", message);
            Assert.Contains("From: \"WebApi Master\" <errors@mailer.example>", message);
            Assert.Contains("Cc: support@mailer.example", message);
            Assert.Contains("Subject: Web Api Error Report", message);
            Assert.Contains("<p>Parameters: wsVersion: 1.0.0 | ID: someone</p>", message);
            Assert.Contains("<p>Message: Lost the database</p>", message);
        }
    }
}
