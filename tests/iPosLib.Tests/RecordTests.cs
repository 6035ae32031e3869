/*
 * Checks offline that the record types round-trip through their own ToJsonString and Deserialize
 * pair. It also checks that the printable types report their id and print server, that
 * OrderInfo.typeInfo labels each order type, and that LineInfo sorts in a fixed key order.
 * getDtFromJS is tested on a valid timestamp and two rejected inputs. No server is involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iPosLib;
using Xunit;

namespace iPosLib.Tests
{
    public class RecordTests
    {
        [Fact]
        public void PrintAndReportRecordsRoundTripUnderServerKeys()
        {
            var report = new FiscalReportInfo
            {
                _id = "r1", print_serwer = "ps1", shift = "s1", printer_number = 2, topArticles = 5,
                articles = new List<ReportArticleLine> { new ReportArticleLine { _id = "a1", totalValue = 12.5, count = 3 } },
                reports = new List<ShiftReport> { new ShiftReport { shift = "s1", print_serwer = "ps1", total = 99.5, stornolines = 1,
                    payment = new List<ReportLine> { new ReportLine { name = "cash", value = 40.25, count = 2 } } } }
            };
            string json = report.ToJsonString();
            // These checks match exact key text, so renaming print_serwer or _id on the report
            // breaks them even though the round trip below would still pass.
            Assert.Contains("\"print_serwer\":\"ps1\"", json);
            Assert.Contains("\"_id\":\"r1\"", json);
            var back = FiscalReportInfo.Deserialize(json);
            // Value tuples compare element by element, which lets one assertion check several
            // fields and report them together on failure.
            Assert.Equal(("r1", "s1", 2, 5), (back._id, back.shift, back.printer_number, back.topArticles));
            // The double values 12.5 and 40.25 are exactly representable in binary, so exact
            // equality after the round trip is reliable.
            Assert.Equal(12.5, back.articles[0].totalValue);
            Assert.Equal(1, back.reports[0].stornolines);
            Assert.Equal(40.25, back.reports[0].payment[0].value);

            var item = ItemPrintInfo.Deserialize(new ItemPrintInfo { print_serwer = "ps2", printer_number = 3,
                article = new ArticleInfo { _id = "art", name = "Kawa", price = 8.5m, ean = new List<string> { "590" } } }.ToJsonString());
            // The nested article and its ean list must survive inside ItemPrintInfo, not only its
            // own fields.
            Assert.Equal(("ps2", 3, "Kawa", 8.5m, "590"), (item.print_serwer, item.printer_number, item.article.name, item.article.price, item.article.ean[0]));

            var scale = ScaleRequerstInfo.Deserialize(new ScaleRequerstInfo { print_serwer = "ps3", posid = "pos1", scale_numebr = 1, scale_value = 0.255m }.ToJsonString());
            Assert.Equal(("ps3", "pos1", 1, 0.255m), (scale.print_serwer, scale.posid, scale.scale_numebr, scale.scale_value));

            var definition = DefinitionInfo.Deserialize(new DefinitionInfo { _id = "d1", symbol = "PAR", createOrders = true, order = 4 }.ToJsonString());
            Assert.Equal(("d1", "PAR", true, 4), (definition._id, definition.symbol, definition.createOrders, definition.order));

            var invoice = new InvoiceInfo { _id = "i1", number = 7, total = 24.6m,
                lines = new List<InvoiceLineInfo> { new InvoiceLineInfo { article_id = "art", quantity = 2, tax = 23m } } };
            json = invoice.ToJsonString();
            Assert.Contains("\"lines\":[", json);
            var invoiceBack = InvoiceInfo.Deserialize(json);
            Assert.Equal(("i1", 7, 24.6m), (invoiceBack._id, invoiceBack.number, invoiceBack.total));
            Assert.Equal(("art", 2.0, 23m), (invoiceBack.lines[0].article_id, invoiceBack.lines[0].quantity, invoiceBack.lines[0].tax));
        }

        [Fact]
        public void OperatorModifierAndPosIdRoundTripAsTheirOwnType()
        {
            // waiter is left unset here, so the expected false shows that defaults round-trip as
            // well as set flags.
            WaiterInfo waiter = WaiterInfo.Deserialize(new WaiterInfo { _id = "w1", name = "Ala", card = "C1", passwd = "p", number = 4, manager = true, seeothers = true }.ToJsonString());
            Assert.Equal(("w1", "Ala", "C1", "p", 4), (waiter._id, waiter.name, waiter.card, waiter.passwd, waiter.number));
            Assert.Equal((false, true, true), (waiter.waiter, waiter.manager, waiter.seeothers));

            ArticleModyficatorInfo modifier = ArticleModyficatorInfo.Deserialize(new ArticleModyficatorInfo { article_id = "a1", name = "Cukier", price = 0.5m, isdefault = true, article_remote_id = 12 }.ToJsonString());
            Assert.Equal(("a1", "Cukier", 0.5m, true, 12), (modifier.article_id, modifier.name, modifier.price, modifier.isdefault, modifier.article_remote_id));

            var posIds = new PosIdInfo { lines = new List<PosIdInfoLine> { new PosIdInfoLine { _id = "1", posid = "pos1" }, new PosIdInfoLine { _id = "2", posid = "pos2" } } };
            // The test only relies on saveString's output being readable by PosIdInfo.Deserialize
            // with the lines kept in their order.
            PosIdInfo back = PosIdInfo.Deserialize(posIds.saveString("x", "y"));
            Assert.Equal(new[] { "1:pos1", "2:pos2" }, back.lines.Select(l => l._id + ":" + l.posid));
        }

        [Fact]
        public void PrintablesGiveTheirIdAndPrintServer()
        {
            // Every entry uses the same id and server so one loop can check them all.
            // ItemPrintInfo takes its id from its article.
            IPrintable[] printables =
            {
                new DocInfo { _id = "x", print_serwer = "ps" },
                new OrderInfo { _id = "x", print_serwer = "ps" },
                new InvoiceInfo { _id = "x", print_serwer = "ps" },
                new FiscalReportInfo { _id = "x", print_serwer = "ps" },
                new ItemPrintInfo { article = new ArticleInfo { _id = "x" }, print_serwer = "ps" },
            };
            foreach (var printable in printables)
            {
                Assert.Equal(("x", "ps"), (printable.getId(), printable.getPrintServer()));
            }
            // Without an article, ItemPrintInfo reports the fixed id "none" instead of throwing.
            Assert.Equal("none", new ItemPrintInfo().getId());
        }

        [Fact]
        public void OrderTypeInfoLabelsEachType()
        {
            Assert.Equal("Stolik: 5", new OrderInfo { type = (int)OrderInfo.DocTypes.TABLE, table = new TableInfo { name = "5" } }.typeInfo());
            Assert.Equal("Dostawa: Jan Polna", new OrderInfo { type = (int)OrderInfo.DocTypes.CUSTOMER,
                customer = new CustomerInfo { name = "Jan", address = new AddressInfo { street = "Polna" } } }.typeInfo());
            // A customer without an address still gets a label, ending in a trailing space where
            // the street would be.
            Assert.Equal("Dostawa: Jan ", new OrderInfo { type = (int)OrderInfo.DocTypes.CUSTOMER, customer = new CustomerInfo { name = "Jan" } }.typeInfo());
            Assert.Equal("Pracownik: Ola", new OrderInfo { type = (int)OrderInfo.DocTypes.WORKER, worker = new WorkerInfo { name = "Ola" } }.typeInfo());
            Assert.Equal("", new OrderInfo { type = (int)OrderInfo.DocTypes.OPIS, description = "opis" }.typeInfo());
            // An OPIS order with a description and an undefined type value such as 9 both give an
            // empty label.
            Assert.Equal("", new OrderInfo { type = 9 }.typeInfo());
        }

        [Fact]
        public void LinesSortByArticleThenLpThenServeOrderThenId()
        {
            // Each key breaks the previous one's tie. Article "a" sorts before "b", then within
            // "a" lp 1 precedes lp 2, then serve_order 0 precedes 1, and finally the two otherwise
            // equal lines order by _id "2" before "3".
            var lines = new List<LineInfo>
            {
                new LineInfo { _id = "6", article_id = "b", lp = 1 },
                new LineInfo { _id = "5", article_id = "a", lp = 2 },
                new LineInfo { _id = "4", article_id = "a", lp = 1, serve_order = 1 },
                new LineInfo { _id = "3", article_id = "a", lp = 1, serve_order = 0 },
                new LineInfo { _id = "2", article_id = "a", lp = 1, serve_order = 0 },
            };
            lines.Sort();
            Assert.Equal(new[] { "2", "3", "4", "5", "6" }, lines.Select(l => l._id));
        }

        [Fact]
        public void ServerTimestampParsesOrGivesMinValue()
        {
            var dt = DocInfo.getDtFromJS("2024-03-05T14:07:09.123Z");
            // The parse returns local time, so the value is converted back to UTC before comparing
            // with the expected UTC instant.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9, 123, DateTimeKind.Utc), dt.ToUniversalTime());
            // Without milliseconds the fixed pattern fails, and a null input also gives MinValue
            // instead of an exception.
            Assert.Equal(DateTime.MinValue, DocInfo.getDtFromJS("2024-03-05T14:07:09Z"));
            Assert.Equal(DateTime.MinValue, DocInfo.getDtFromJS(null));
        }
    }
}
