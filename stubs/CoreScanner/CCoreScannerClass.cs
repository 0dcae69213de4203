// Stand-in for Zebra's CoreScanner driver (the COM API, interop namespace CoreScanner): only the members IxnoRia's
// ZebraBarcode.Barcode calls; written from its caller. A device stand-in with one SNAPI scanner: a code handed to
// CCoreScannerClass.Feed (the "scan", for the machine's operator or a test) is raised as BarcodeEvent on every open
// instance that registered for barcode events, carrying the scan XML with the label as hex bytes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace CoreScanner
{
    public delegate void _ICoreScannerEvents_BarcodeEventEventHandler(short eventType, ref string pscanData);

    public class CCoreScannerClass
    {
        public const int ScannerId = 1;
        public const string ModelNumber = "DS2208";
        public const string SerialNumber = "S21000000001";

        // status codes
        private const int STATUS_SUCCESS = 0;
        private const int STATUS_ERROR = 1;
        private const int STATUS_NOT_OPENED = 100;
        // opcodes and event id
        private const int REGISTER_FOR_EVENTS = 1001;
        private const int UNREGISTER_FOR_EVENTS = 1002;
        private const int SUBSCRIBE_BARCODE = 1;

        private static readonly List<CCoreScannerClass> opened = new List<CCoreScannerClass>();
        private bool isOpen;
        private bool barcodeSubscribed;

        public event _ICoreScannerEvents_BarcodeEventEventHandler BarcodeEvent;

        public void Open(int appHandle, short[] sfScannerTypes, short lengthofScannerTypes, out int status)
        {
            lock (opened)
            {
                if (!opened.Contains(this))
                    opened.Add(this);
                isOpen = true;
            }
            status = STATUS_SUCCESS;
        }

        public void Close(int appHandle, out int status)
        {
            lock (opened)
            {
                opened.Remove(this);
                status = isOpen ? STATUS_SUCCESS : STATUS_NOT_OPENED;
                isOpen = false;
                barcodeSubscribed = false;
            }
        }

        /// <summary>Lists the attached scanner as &lt;scanners&gt;&lt;scanner type="SNAPI"&gt;... XML.</summary>
        public void GetScanners(out short numberOfScanners, int[] sfScannerIDList, out string outXML, out int status)
        {
            numberOfScanners = 0;
            outXML = "";
            if (!isOpen)
            {
                status = STATUS_NOT_OPENED;
                return;
            }
            numberOfScanners = 1;
            if (sfScannerIDList != null && sfScannerIDList.Length > 0)
                sfScannerIDList[0] = ScannerId;
            outXML = new XElement("scanners",
                new XElement("scanner", new XAttribute("type", "SNAPI"),
                    new XElement("scannerID", ScannerId),
                    new XElement("serialnumber", SerialNumber),
                    new XElement("modelnumber", ModelNumber))).ToString(SaveOptions.DisableFormatting);
            status = STATUS_SUCCESS;
        }

        /// <summary>Only (un)registering for events: inXML &lt;inArgs&gt;&lt;cmdArgs&gt;&lt;arg-int&gt;count&lt;/arg-int&gt;&lt;arg-int&gt;ids&lt;/arg-int&gt;...</summary>
        public void ExecCommand(int opcode, ref string inXML, out string outXML, out int status)
        {
            outXML = "";
            if (!isOpen)
            {
                status = STATUS_NOT_OPENED;
                return;
            }
            if (opcode != REGISTER_FOR_EVENTS && opcode != UNREGISTER_FOR_EVENTS)
            {
                status = STATUS_ERROR;
                return;
            }
            List<int> args;
            try
            {
                args = XElement.Parse(inXML).Descendants("arg-int")
                    .SelectMany(e => e.Value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(int.Parse).ToList();
            }
            catch (Exception)
            {
                status = STATUS_ERROR;
                return;
            }
            // The first number is the count of event ids that follow.
            if (args.Count < 1 || args.Count - 1 != args[0])
            {
                status = STATUS_ERROR;
                return;
            }
            if (args.Skip(1).Contains(SUBSCRIBE_BARCODE))
                barcodeSubscribed = opcode == REGISTER_FOR_EVENTS;
            status = STATUS_SUCCESS;
        }

        /// <summary>The scanner reads <paramref name="code"/>: each open, registered instance raises BarcodeEvent.</summary>
        public static void Feed(string code)
        {
            string hex = string.Join(" ", Encoding.UTF8.GetBytes(code ?? "").Select(b => "0x" + b.ToString("X2")));
            string xml = new XElement("outArgs",
                new XElement("scannerID", ScannerId),
                new XElement("arg-xml",
                    new XElement("scandata",
                        new XElement("modelnumber", ModelNumber),
                        new XElement("serialnumber", SerialNumber),
                        new XElement("datalabel", hex)))).ToString(SaveOptions.DisableFormatting);
            CCoreScannerClass[] targets;
            lock (opened)
                targets = opened.Where(s => s.barcodeSubscribed).ToArray();
            foreach (CCoreScannerClass scanner in targets)
            {
                string data = xml;
                scanner.BarcodeEvent?.Invoke(SUBSCRIBE_BARCODE, ref data);
            }
        }
    }
}
