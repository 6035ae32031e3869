/*
 * Tests the library's REST calls end to end against the in-memory PosServer stub listening on a
 * free loopback port. Creation then update of each record type, listing, filtering and failures
 * are covered. The last test uses a bare HttpListener that answers every request with 204 and no
 * body.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using iPosLib;
using RestSharp;
using Stubs;
using Xunit;

namespace iPosLib.Tests
{
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty server, and
        /// Dispose closes it. Assert.Single checks depend on this.
        /// </summary>
        readonly PosServer server = PosServer.StartOnFreePort();

        public void Dispose() => server.Dispose();

        /// <summary>
        /// The first send has a null or empty id and must create the record and return a new id.
        /// The second send carries that id and must update the record and return the same id.
        /// </summary>
        static void AssertCreatedThenUpdated<T>(T record, Func<T, string> send, Action<T, string> setId, string newId = null)
        {
            setId(record, newId);
            string id = send(record);
            Assert.False(string.IsNullOrEmpty(id));
            setId(record, id);
            Assert.Equal(id, send(record));
        }

        [Fact]
        public void MasterRecordsArePostedThenPut()
        {
            string url = server.Url;
            // The empty string checks that "" is treated like a missing id and leads to a create.
            AssertCreatedThenUpdated(new GroupInfo { name = "Napoje" }, g => GroupInfo.sendGroup(g, url), (g, id) => g._id = id, "");
            AssertCreatedThenUpdated(new ArticleInfo { name = "Kawa", price = 8.5m }, a => ArticleInfo.sendArticle(a, url), (a, id) => a._id = id);
            AssertCreatedThenUpdated(new WaiterInfo { name = "Ala", waiter = true }, w => WaiterInfo.sendWaiter(w, url), (w, id) => w._id = id);
            AssertCreatedThenUpdated(new PaymentInfo { name = "Gotówka" }, p => PaymentInfo.sendPayment(p, url), (p, id) => p._id = id);
            AssertCreatedThenUpdated(new WorkerInfo { name = "Ola" }, w => WorkerInfo.sendWorker(w, url), (w, id) => w._id = id);
        }

        [Fact]
        public void CustomerUpdateIsListedWithItsAddress()
        {
            var customer = new CustomerInfo { name = "Jan", address = new AddressInfo { street = "Polna", city = "Kraków" } };
            customer._id = CustomerInfo.sendCustomer(customer, server.Url);
            customer.name = "Jan Nowak";
            Assert.Equal(customer._id, CustomerInfo.sendCustomer(customer, server.Url));

            CustomerInfo listed = Assert.Single(CustomerInfo.getList(server.Url));
            Assert.Equal((customer._id, "Jan Nowak", "Polna", "Kraków"), (listed._id, listed.name, listed.address.street, listed.address.city));
        }

        [Fact]
        public void OrdersAreListedByStatus()
        {
            string open = OrderInfo.sendDocument(new OrderInfo { status = 1, type = (int)OrderInfo.DocTypes.TABLE, table = new TableInfo { name = "5" } }, server.Url);
            OrderInfo.sendDocument(new OrderInfo { status = 2 }, server.Url);

            // The suffix becomes a query string, and the stub keeps records whose status field
            // reads "1". The order with status 2 must be left out.
            OrderInfo listed = Assert.Single(OrderInfo.getList(server.Url, "?status=1"));
            Assert.Equal((open, "Stolik: 5"), (listed._id, listed.typeInfo()));
        }

        [Fact]
        public void BillIsListedAsSent()
        {
            var bill = new DocInfo { total = 12.5m, createTS = "2024-03-05T14:07:09.123Z", payment = new PaymentInfo { name = "Karta" }, table = new TableInfo { name = "7" } };
            string id = DocInfo.sendDocument(bill, server.Url);

            DocInfo listed = Assert.Single(DocInfo.getList(server.Url, ""));
            // createTS is compared as exact text because the stub reads bodies with
            // DateParseHandling.None, so the string is stored unchanged.
            Assert.Equal((id, 12.5m, "Karta", "7", "2024-03-05T14:07:09.123Z"), (listed._id, listed.total, listed.payment.name, listed.table.name, listed.createTS));
        }

        [Fact]
        public void InvoiceIsListedAfterSending()
        {
            string id = InvoiceInfo.sendDocument(new InvoiceInfo { number = 3, customer = new CustomerInfo { name = "Firma" } }, server.Url);

            InvoiceInfo listed = Assert.Single(InvoiceInfo.getList(server.Url, ""));
            Assert.Equal((id, 3, "Firma"), (listed._id, listed.number, listed.customer.name));
        }

        [Fact]
        public void LinesAreListedForTheirOwnBillOrOrder()
        {
            var client = new RestClient(server.Url);
            foreach (var line in new[] { new LineInfo { name = "bill", document_id = "d1" }, new LineInfo { name = "order", order_id = "o1" } })
            {
                // Lines are created with a raw POST to /lines. Each one carries only the key
                // (document_id or order_id) that the matching list call filters on.
                client.Execute(new RestRequest("/lines", Method.POST).AddJsonBody(line));
            }

            Assert.Equal("bill", Assert.Single(LineInfo.getListForDocument(server.Url, "d1")).name);
            Assert.Equal("order", Assert.Single(LineInfo.getListForOrder(server.Url, "o1")).name);
        }

        [Fact]
        public void FailedCallsGiveNull()
        {
            // A PUT on an id the stub doesn't hold gets a 404, and each send must turn that into
            // null.
            Assert.Null(GroupInfo.sendGroup(new GroupInfo { _id = "missing" }, server.Url));
            Assert.Null(WaiterInfo.sendWaiter(new WaiterInfo { _id = "missing" }, server.Url));
            Assert.Null(OrderInfo.sendDocument(new OrderInfo { _id = "missing" }, server.Url));

            // FreeUrl returns a port that nothing listens on, so these calls fail to connect and
            // must give null rather than throw.
            string silent = PosServer.FreeUrl();
            Assert.Null(GroupInfo.sendGroup(new GroupInfo { name = "x" }, silent));
            Assert.Null(OrderInfo.getList(silent, ""));
        }

        [Fact]
        public void UpdateAnsweredWithNoBodyKeepsTheCallersId()
        {
            string url = PosServer.FreeUrl();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The loop ends when the listener is disposed, because GetContextAsync then throws
                // and the discarded task faults. Every request gets a 204 and no body.
                _ = Task.Run(async () => { while (true) { var context = await listener.GetContextAsync(); context.Response.StatusCode = 204; context.Response.Close(); } });

                Assert.Equal("o1", OrderInfo.sendDocument(new OrderInfo { _id = "o1" }, url));
                Assert.Equal("d1", DocInfo.sendDocument(new DocInfo { _id = "d1" }, url));
                Assert.Equal("i1", InvoiceInfo.sendDocument(new InvoiceInfo { _id = "i1" }, url));
                // Each of these sends is a PUT, because every record already has an id. The test
                // expects the caller's id back even though the response has no body.
                Assert.Equal("c1", CustomerInfo.sendCustomer(new CustomerInfo { _id = "c1" }, url));
            }
        }
    }
}
