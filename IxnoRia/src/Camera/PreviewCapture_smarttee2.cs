using System.Data;

namespace IxnoRia.Camera
{
    /// <summary>
    /// PreviewCapture_smarttee 에 영상에 찍히는 상품 목록을 한 줄씩 더하고 빼는 AddProductList / RemoveProductList 를 더한 것.
    /// kind 0 : "{상품코드}-{상품명} ({n}개)", 1 : "*시리얼번호 : {시리얼}", 2 : "#상품바코드 : {바코드} ({n}개)".
    /// 줄은 DisplayProductList 가 만든다. 녹화를 시작하면 (startCapture) 목록은 비워진다.
    /// </summary>
    class PreviewCapture_smarttee2 : PreviewCapture_smarttee
    {
        private readonly DataTable productTable = new DataTable();

        public PreviewCapture_smarttee2()
        {
            productTable.Columns.Add("상품코드", typeof(string));
            productTable.Columns.Add("상품명", typeof(string));
            productTable.Columns.Add("포장", typeof(int));
        }

        public new void startCapture(string trackingNumber, string fileName)
        {
            productTable.Clear();
            base.startCapture(trackingNumber, fileName);
        }

        /// <summary>같은 상품이 있으면 수량을 더한다 (시리얼번호는 한 줄만).</summary>
        public void AddProductList(int kind, string code, string name, int count)
        {
            DataRow row = FindRow(kind, code, name);
            if (row == null)
            {
                row = productTable.NewRow();
                row["상품코드"] = kind == 1 ? "시리얼번호" : (kind == 2 ? "" : code);
                row["상품명"] = kind == 0 ? name : code;
                row["포장"] = 0;
                productTable.Rows.Add(row);
            }
            if (kind != 1)
            {
                row["포장"] = (int)row["포장"] + count;
            }
            DisplayProductList(productTable);
        }

        /// <summary>count 가 0 이면 (또는 수량이 0 이하가 되면, 시리얼번호는 언제나) 그 줄을 뺀다.</summary>
        public void RemoveProductList(int kind, string code, string name, int count)
        {
            DataRow row = FindRow(kind, code, name);
            if (row == null)
            {
                return;
            }
            int left = (int)row["포장"] - count;
            if (kind == 1 || count <= 0 || left <= 0)
            {
                productTable.Rows.Remove(row);
            }
            else
            {
                row["포장"] = left;
            }
            DisplayProductList(productTable);
        }

        private DataRow FindRow(int kind, string code, string name)
        {
            string rowCode = kind == 1 ? "시리얼번호" : (kind == 2 ? "" : code);
            string rowName = kind == 0 ? name : code;
            foreach (DataRow row in productTable.Rows)
            {
                if ((string)row["상품코드"] == rowCode && ((kind == 0 && rowCode != "") || (string)row["상품명"] == rowName))
                {
                    return row;
                }
            }
            return null;
        }
    }
}
