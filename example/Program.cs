/*
 * Runs one pass against the server whose base URL is the first argument: it creates a group, an
 * article, a customer, a table order and a bill, and feeds the returned group id into the article.
 * It then lists the orders and bills, renames the customer and sends it again, and lists the
 * customers. Each send returns the record id, or null when the request fails.
 */
using System;
using System.Globalization;
using iPosLib;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // With no command-line argument this throws IndexOutOfRangeException before any
            // request is made.
            string server = args[0];

            string groupId = GroupInfo.sendGroup(new GroupInfo { name = "Napoje" }, server);
            string articleId = ArticleInfo.sendArticle(new ArticleInfo { name = "Kawa", group = groupId, price = 8.5m }, server);
            var customer = new CustomerInfo { name = "Jan Kowalski", address = new AddressInfo { street = "Polna 1", city = "Kraków" } };
            // The id is stored on the object so that the later send at the rename carries it, and
            // the tests expect that kind of send to update the record rather than create a second
            // one.
            customer._id = CustomerInfo.sendCustomer(customer, server);
            string orderId = OrderInfo.sendDocument(new OrderInfo { type = (int)OrderInfo.DocTypes.TABLE, table = new TableInfo { name = "5" }, status = 1 }, server);
            // The format writes milliseconds and a trailing Z, which is what DocInfo.getDtFromJS
            // requires. A timestamp without the .fff part would come back from it as
            // DateTime.MinValue.
            string billId = DocInfo.sendDocument(new DocInfo { total = 8.5m, createTS = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) }, server);
            Console.WriteLine($"group {groupId}, article {articleId}, customer {customer._id}, order {orderId}, bill {billId}");

            // The empty suffix requests the whole collection. The tests expect null when the
            // request fails, and foreach over null throws NullReferenceException.
            foreach (var order in OrderInfo.getList(server, ""))
                Console.WriteLine($"order {order._id}: {order.typeInfo()}");
            foreach (var bill in DocInfo.getList(server, ""))
                Console.WriteLine($"bill {bill._id}: {bill.total} at {DocInfo.getDtFromJS(bill.createTS)}");

            customer.name = "Jan Nowak";
            CustomerInfo.sendCustomer(customer, server);
            foreach (var listed in CustomerInfo.getList(server))
                Console.WriteLine($"customer {listed._id}: {listed.name}, {listed.address.street} {listed.address.city}");
        }
    }
}
