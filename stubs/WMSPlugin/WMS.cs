// Stand-in for a customer's WMS plugin: {CODE}.dll with the type {CODE}.WMS, here CODE = TESTWMS, which IxnoRia loads
// from its startup folder when user_service.wms_code is 'TESTWMS' (through IxnoRia.Common.WMSManager/WMSLoader or by
// reflection). Only the members the screens call, written from those callers. Instead of a customer's WMS it works
// on files in one folder: TESTWMS beside this DLL, or the folder named by the environment variable IXNORIA_WMS_DIR.
//   orders/{tracking number}.json  one order, in the JSON shape the screens parse (Orders: Success, Message, OrderTime,
//                                  OrderNumber, ConfirmNumber, Market, Carrier, TrackingNumber, Customer{Name, Phone,
//                                  Address, Memo}, Product[{OrderNumber, Code, Number, Barcode, Name, Option, Quantity}])
//   updates.log                    each Update, appended as one JSON line {Time, CustomerID, Update}
// CheckEdgeBrowser asks the browser's DevTools listing at http://localhost:9222/json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TESTWMS
{
    public class WMS
    {
        private const string DevToolsUrl = "http://localhost:9222/json";
        private static readonly object update_lock = new object();

        public string Name { get; } = "TESTWMS (파일 연동 WMS)";

        /// <summary>
        /// "WEB" makes the screens run CheckEdgeBrowser (and IxnoRiaEdge.exe) before they use the plugin; any other
        /// value ("API", "Database") skips that. IXNORIA_WMS_TYPE overrides it.
        /// </summary>
        public string Type { get; } = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("IXNORIA_WMS_TYPE")) ? "WEB" : Environment.GetEnvironmentVariable("IXNORIA_WMS_TYPE");

        /// <summary>
        /// false: OrderList and Update return TaskResult itself (no Task), which every caller can read.
        /// </summary>
        public bool Async { get; } = false;

        public string CustomerID { get; set; } = "";

        public static string DataFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("IXNORIA_WMS_DIR");
                if (!string.IsNullOrEmpty(folder))
                {
                    return folder;
                }
                return Path.Combine(Path.GetDirectoryName(typeof(WMS).Assembly.Location), "TESTWMS");
            }
        }

        /// <summary>
        /// The order of a tracking number. Message is always Orders JSON (ToString() gives it too): an unknown tracking
        /// number gives Success true with no products, a file that cannot be read Success false with the reason.
        /// </summary>
        public TaskResult OrderList(string customerId, string trackingNumber)
        {
            JObject order;
            bool success;
            try
            {
                order = ReadOrder(trackingNumber) ?? new JObject { ["TrackingNumber"] = trackingNumber ?? "" };
                if (order["Success"] == null)
                {
                    order["Success"] = true;
                }
                if (order["Message"] == null)
                {
                    order["Message"] = "";
                }
                if (!(order["Customer"] is JObject))
                {
                    order["Customer"] = new JObject { ["Name"] = "", ["Phone"] = "", ["Address"] = "", ["Memo"] = "" };
                }
                if (!(order["Product"] is JArray))
                {
                    order["Product"] = new JArray();
                }
                success = (bool)order["Success"];
            }
            catch (Exception ex)
            {
                success = false;
                order = new JObject
                {
                    ["Success"] = false,
                    ["Message"] = string.Format("WMS 주문 조회 중 오류가 발생하였습니다. ({0})", ex.Message),
                    ["TrackingNumber"] = trackingNumber ?? "",
                    ["Product"] = new JArray()
                };
            }

            return new TaskResult { Success = success, Message = order.ToString(Formatting.None) };
        }

        /// <summary>
        /// Appends the update JSON (as sent, one line) to updates.log.
        /// </summary>
        public TaskResult Update(string json)
        {
            try
            {
                JObject update = Parse(json);
                JObject entry = new JObject
                {
                    ["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    ["CustomerID"] = CustomerID ?? "",
                    ["Update"] = update
                };
                lock (update_lock)
                {
                    Directory.CreateDirectory(DataFolder);
                    File.AppendAllText(Path.Combine(DataFolder, "updates.log"), entry.ToString(Formatting.None) + Environment.NewLine);
                }
                return new TaskResult { Success = true, Message = string.Format("WMS 업데이트 완료 ({0})", (string)update["TrackingNumber"]) };
            }
            catch (Exception ex)
            {
                return new TaskResult { Success = false, Message = string.Format("WMS 업데이트 중 오류가 발생하였습니다.\n{0}", ex.Message) };
            }
        }

        /// <summary>
        /// Success when the DevTools listing answers with a JSON array.
        /// </summary>
        public async Task<TaskResult> CheckEdgeBrowser()
        {
            try
            {
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                {
                    string listing = await client.GetStringAsync(DevToolsUrl).ConfigureAwait(false);
                    return new TaskResult { Success = true, Message = string.Format("Edge Browser 준비완료 (페이지 {0}개)", JArray.Parse(listing).Count) };
                }
            }
            catch (Exception ex)
            {
                return new TaskResult { Success = false, Message = string.Format("Edge Browser가 실행되지 않았거나 오류가 발생하였습니다.\n{0}", ex.Message) };
            }
        }

        /// <summary>
        /// Older call: the customer of a tracking number as {OrderNumber:[..], ConfirmNumber:[..], Name, Phone, Address,
        /// Memo, Market, MarketId, Carrier, TrackingNumber}, or "" when there is no order.
        /// </summary>
        public string Customer(string trackingNumber)
        {
            try
            {
                JObject order = ReadOrder(trackingNumber);
                if (order == null || order.Value<bool?>("Success") == false)
                {
                    return "";
                }
                JObject customer = order["Customer"] as JObject ?? new JObject();
                List<string> orderNumbers = Products(order).Select(p => OrderNumberOf(order, p, trackingNumber)).ToList();
                orderNumbers.Insert(0, OrderNumberOf(order, null, trackingNumber));
                string confirmNumber = Text(order, "ConfirmNumber");

                return new JObject
                {
                    ["OrderNumber"] = new JArray(orderNumbers.Distinct().ToArray()),
                    ["ConfirmNumber"] = confirmNumber == "" ? new JArray() : new JArray(confirmNumber),
                    ["Name"] = Text(customer, "Name"),
                    ["Phone"] = Text(customer, "Phone"),
                    ["Address"] = Text(customer, "Address"),
                    ["Memo"] = Text(customer, "Memo"),
                    ["Market"] = Text(order, "Market"),
                    ["MarketId"] = Text(order, "MarketId"),
                    ["Carrier"] = Text(order, "Carrier"),
                    ["TrackingNumber"] = trackingNumber
                }.ToString(Formatting.None);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Older call: the products of an order number, from every order file, as DataSet JSON
        /// {"Table1":[{Code, Barcode, Name, Quantity}]}, or "" when there are none.
        /// </summary>
        public string Orders(string orderNumber)
        {
            JArray rows = new JArray();
            string folder = Path.Combine(DataFolder, "orders");
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                {
                    JObject order;
                    try
                    {
                        order = Parse(File.ReadAllText(file));
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    string trackingNumber = Path.GetFileNameWithoutExtension(file);
                    foreach (JObject product in Products(order).Where(p => OrderNumberOf(order, p, trackingNumber) == orderNumber))
                    {
                        rows.Add(new JObject
                        {
                            ["Code"] = Text(product, "Code"),
                            ["Barcode"] = Text(product, "Barcode"),
                            ["Name"] = Text(product, "Name"),
                            ["Quantity"] = product.Value<int?>("Quantity") ?? 0
                        });
                    }
                }
            }
            return rows.Count == 0 ? "" : new JObject { ["Table1"] = rows }.ToString(Formatting.None);
        }

        /// <summary>
        /// null when the tracking number has no order file (or cannot be a file name).
        /// </summary>
        private static JObject ReadOrder(string trackingNumber)
        {
            if (string.IsNullOrWhiteSpace(trackingNumber) || trackingNumber.Trim('.') == ""
                || trackingNumber.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || trackingNumber.IndexOfAny(new[] { '/', '\\' }) >= 0)
            {
                return null;
            }

            string file = Path.Combine(DataFolder, "orders", trackingNumber + ".json");
            return File.Exists(file) ? Parse(File.ReadAllText(file)) : null;
        }

        /// <summary>
        /// Dates stay text, so the JSON goes on as it was written.
        /// </summary>
        private static JObject Parse(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        private static IEnumerable<JObject> Products(JObject order)
        {
            return (order["Product"] as JArray ?? new JArray()).OfType<JObject>();
        }

        /// <summary>
        /// The product's own order number, else the order's, else the tracking number.
        /// </summary>
        private static string OrderNumberOf(JObject order, JObject product, string trackingNumber)
        {
            string number = product == null ? "" : Text(product, "OrderNumber");
            if (number == "")
            {
                number = Text(order, "OrderNumber");
            }
            return number == "" ? trackingNumber : number;
        }

        private static string Text(JObject obj, string key)
        {
            return obj.Value<string>(key) ?? "";
        }
    }
}
