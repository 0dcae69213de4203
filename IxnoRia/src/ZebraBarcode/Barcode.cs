/*
 * Wraps the Zebra CoreScanner COM driver. performGetScanner opens the driver once, fills
 * scannerList with the model and serial of each scanner in the driver's XML, and registers for
 * barcode events; closeScanner reverses these steps. The driver calls OnBarcodeEvent with scan
 * XML, and its byte label is turned back into text and passed to BarcodeEvent subscribers along
 * with the scanner's model and serial. isOpen and coreScanner are the shared state: a repeated
 * performGetScanner only refreshes the list, and after closeScanner the next call creates a new
 * driver object. Driver errors are logged, not thrown.
 */
using CoreScanner;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace IxnoRia.ZebraBarcode
{
    /// <summary>
    /// Zebra 스캐너가 바코드를 읽었을 때 : 읽은 스캐너의 모델, 시리얼과 바코드 문자열.
    /// 설정의 스캐너 문자열 "ZEBRA / {model} / {serial}" 로 상품용/송장용 스캐너를 가린다.
    /// </summary>
    public delegate void BarcodeEventHandler(string model, string serial, string barcode);

    /// <summary>
    /// Zebra CoreScanner 드라이버(SNAPI 모드)를 통해 연결된 스캐너 목록을 얻고, 읽은 바코드를 BarcodeEvent 로 알린다.
    /// </summary>
    public class Barcode
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // CoreScanner opcode, event id, scanner type
        private const int REGISTER_FOR_EVENTS = 1001;
        private const int UNREGISTER_FOR_EVENTS = 1002;
        private const int SUBSCRIBE_BARCODE = 1;
        private const short SCANNER_TYPES_ALL = 1;
        /// <summary>
        /// Length of the id array handed to GetScanners.
        /// </summary>
        private const int MAX_NUM_DEVICES = 255;
        private const int STATUS_SUCCESS = 0;

        private CCoreScannerClass coreScanner;
        /// <summary>
        /// Set only after Open reports success. It keeps the driver from being opened twice and
        /// makes repeated closeScanner calls do nothing.
        /// </summary>
        private bool isOpen = false;
        /// <summary>
        /// Created once in the constructor and cleared or refilled in place. GetScannerList returns
        /// this same instance, so callers see later refreshes through it.
        /// </summary>
        private DataTable scannerList;

        /// <summary>
        /// 바코드 수신 이벤트. 드라이버 스레드에서 호출되므로 화면은 Invoke 로 바꿔야 한다.
        /// </summary>
        public event BarcodeEventHandler BarcodeEvent;

        public Barcode()
        {
            scannerList = new DataTable("scanner");
            scannerList.Columns.Add("model", typeof(string));
            scannerList.Columns.Add("serial", typeof(string));
        }

        /// <summary>
        /// 드라이버를 열고 연결된 스캐너 목록을 읽은 뒤 바코드 이벤트를 등록한다.
        /// </summary>
        public void performGetScanner()
        {
            // Cleared first, so if Open or GetScanners fails the list is empty rather than stale.
            scannerList.Rows.Clear();
            try
            {
                int status;
                if (isOpen == false)
                {
                    coreScanner = new CCoreScannerClass();
                    // Opens for one scanner type entry. On a non-zero status isOpen stays false,
                    // so the next call tries again with a new driver object.
                    coreScanner.Open(0, new short[] { SCANNER_TYPES_ALL }, 1, out status);
                    if (status != STATUS_SUCCESS)
                    {
                        log.Error(string.Format("CoreScanner Open 실패 : status {0}", status));
                        return;
                    }
                    isOpen = true;
                    // The handler is attached inside the isOpen check, so a refresh does not
                    // attach it a second time.
                    coreScanner.BarcodeEvent += OnBarcodeEvent;
                }

                short numberOfScanners;
                int[] scannerIdList = new int[MAX_NUM_DEVICES];
                string outXml;
                // The rows are built from outXml only; numberOfScanners and scannerIdList are not
                // read afterwards.
                coreScanner.GetScanners(out numberOfScanners, scannerIdList, out outXml, out status);
                if (status != STATUS_SUCCESS)
                {
                    log.Error(string.Format("CoreScanner GetScanners 실패 : status {0}", status));
                    return;
                }

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(outXml);
                // Every scanner element anywhere in the XML becomes a row. A missing modelnumber
                // or serialnumber child becomes an empty string.
                foreach (XmlNode scanner in xml.SelectNodes("//scanner"))
                {
                    string model = (scanner.SelectSingleNode("modelnumber")?.InnerText ?? "").Trim();
                    string serial = (scanner.SelectSingleNode("serialnumber")?.InnerText ?? "").Trim();
                    scannerList.Rows.Add(model, serial);
                    log.Info(string.Format("Zebra 스캐너 : {0} / {1}", model, serial));
                }

                // Event registration runs on every call, including refreshes of an already open
                // driver. closeScanner sends the same argument XML to unregister.
                string inXml = string.Format("<inArgs><cmdArgs><arg-int>1</arg-int><arg-int>{0}</arg-int></cmdArgs></inArgs>", SUBSCRIBE_BARCODE);
                coreScanner.ExecCommand(REGISTER_FOR_EVENTS, ref inXml, out outXml, out status);
                if (status != STATUS_SUCCESS)
                    log.Error(string.Format("CoreScanner 바코드 이벤트 등록 실패 : status {0}", status));
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
        }

        /// <summary>
        /// performGetScanner 로 읽은 스캐너 목록 (컬럼 model, serial)
        /// </summary>
        public DataTable GetScannerList()
        {
            return scannerList;
        }

        /// <summary>
        /// 바코드 이벤트를 해제하고 드라이버를 닫는다. 여러 번 불러도 된다.
        /// </summary>
        public void closeScanner()
        {
            if (isOpen == false)
                return;
            try
            {
                int status;
                string outXml;
                string inXml = string.Format("<inArgs><cmdArgs><arg-int>1</arg-int><arg-int>{0}</arg-int></cmdArgs></inArgs>", SUBSCRIBE_BARCODE);
                coreScanner.ExecCommand(UNREGISTER_FOR_EVENTS, ref inXml, out outXml, out status);
                // The order is: unregister with the driver, detach the handler, then close the
                // driver.
                coreScanner.BarcodeEvent -= OnBarcodeEvent;
                coreScanner.Close(0, out status);
            }
            catch (Exception ex)
            {
                log.Error(ex.ToString());
            }
            finally
            {
                // The state is reset in finally, so even if unregister or Close throws, the next
                // performGetScanner starts from a new driver object.
                isOpen = false;
                coreScanner = null;
            }
        }

        /// <summary>
        /// 스캔 데이터 XML 의 datalabel ("0x39 0x37 ...") 을 바코드 문자열로 바꿔 BarcodeEvent 로 알린다.
        /// </summary>
        private void OnBarcodeEvent(short eventType, ref string pscanData)
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(pscanData);
                // Model and serial are read from the scan XML itself, so subscribers can match the
                // scan to a row of GetScannerList.
                string model = (xml.SelectSingleNode("//scandata/modelnumber")?.InnerText ?? "").Trim();
                string serial = (xml.SelectSingleNode("//scandata/serialnumber")?.InnerText ?? "").Trim();
                string label = xml.SelectSingleNode("//scandata/datalabel")?.InnerText ?? "";

                List<byte> bytes = new List<byte>();
                // Each whitespace-separated token is parsed as hex, with or without an 0x prefix.
                // For example, "0x1F 2A" gives the two bytes 0x1F and 0x2A. A token that is not
                // hex, or does not fit in one byte, throws, and the scan is dropped in the catch
                // below.
                foreach (string hex in label.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string digits = hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? hex.Substring(2) : hex;
                    bytes.Add(byte.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                }
                // The bytes are decoded together as UTF-8, so a multi-byte character spread over
                // several tokens comes out as one character.
                string barcode = Encoding.UTF8.GetString(bytes.ToArray());
                log.Debug(string.Format("Zebra 바코드 : {0} / {1} : {2}", model, serial, barcode));

                BarcodeEvent?.Invoke(model, serial, barcode);
            }
            catch (Exception ex)
            {
                // Malformed XML or label text is logged here and no event is raised. Exceptions
                // thrown by subscribers also end here.
                log.Error(ex.ToString());
            }
        }
    }
}
