// Stand-in for a customer's WMS plugin: the result type TESTWMS.TaskResult that its methods return. IxnoRia reads
// Success and Message by reflection or dynamic binding (WMSLoader.Execute, the screens' Update/CheckEdgeBrowser), and
// uses ToString() of the OrderList result as the order JSON (the screens' synchronous OrderList).
namespace TESTWMS
{
    public class TaskResult
    {
        public bool Success { get; set; }
        public string Message { get; set; } = "";

        public override string ToString()
        {
            return Message;
        }
    }
}
