using Microsoft.CSharp;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using Newtonsoft.Json;
using IxnoRia.Common;
using IxnoRia.GlobalValues;
using IxnoRia.Properties;
using IxnoRia.RayMySQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using VideoRecorder;
using Point = System.Drawing.Point;

namespace IxnoRia.Packing
{
    public partial class MiniPackingRecordForm_Edge_MediaFoundation2 : RadForm
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private FileSync _fileSync;

        private bool camera_success = false;
        private bool camera_success_video = false;
        private bool camera_success_audio = false;
        private bool camera_success_resolution = false;

        private int recording_count = 0;


        private string mp4_file_name = "";
        private string recording_tracking_number = "";

        private bool SPEAKER_ON = true;


        private SoundPlayer soundPlayer = null;

        private Assembly assembly = null;

        private Assembly wms_assembly = null;
        private Type wms_type = null;
        private object wms_object = null;
        private string wms_dll_file = "";
        private string wms_run_type = "";
        private bool wms_async = false;

        //messagebox timer
        private Timer messagebox_timer;
        private int messagebox_count = 0;
        private int messagebox_internal = 1000;
        private string messagebox_button_text = "";

        //녹화 타이머
        private Timer recording_timer;



        private DataTable product_dt = null;
        private DataTable product_list_dt = null;

        private MediaFoundationNet _mediaFoundationNet = null;
        private Orders wms_orders = null;

        private int FORM_WIDTH = 300;
        private int FORM_HEIGHT_EXTENDED = 800;
        private int FORM_HEIGHT_COLLAPSED = 450;

        public MiniPackingRecordForm_Edge_MediaFoundation2()
        {
            InitializeComponent();

            InitializeCustomComponent();

            InitializeGridView();

            InitializeFileSync();

            InitializeCamera();

            PackingCount();


        }

        //사용자 Component 초기화
        private void InitializeCustomComponent()
        {
            this.FormElement.TitleBar.FillPrimitive.GradientStyle = GradientStyles.Solid;
            this.FormElement.TitleBar.FillPrimitive.BackColor = FormSetting.ChildFormColor;
            this.FormElement.TitleBar.FillPrimitive.NumberOfColors = 1;
            this.FormElement.Border.ForeColor = FormSetting.ChildFormBorderColor;

            assembly = Assembly.GetExecutingAssembly();

            if (GlobalValues.GlobalValue.Recording.USE_ORDER_DB || (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE))
            {
                checkOrderToggleSwitch.ReadOnly = false;
                checkOrderToggleSwitch.ToggleStateMode = ToggleStateMode.ClickAndDrag;
                checkOrderToggleSwitch.Value = true;
            }
            recordingLabel.Text = "";
            customerNameLabel.Text = "";
            statusLabelElement.Text = "";

            if (GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
            {
                //레코딩 타이머 설정
                recording_timer = new Timer();
                recording_timer.Interval = GlobalValues.GlobalValue.Recording.STOP_TIMEOUT * 60 * 1000;   //운영
                recording_timer.Tick += Recording_timer_Tick;
            }

            if (!checkOrderToggleSwitch.Value)
            {
                int x = this.Location.X;
                int y = this.Location.Y;

                this.Height = FORM_HEIGHT_COLLAPSED;
                this.Location = new Point(x, y + (FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));
                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
            }
            else
            {
                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
            }
        }

        //GridView 초기화
        private void InitializeGridView()
        {
            product_dt = new DataTable();

            product_dt.Columns.Add("상품코드", typeof(string));
            product_dt.Columns.Add("상품바코드", typeof(string));
            product_dt.Columns.Add("상품명", typeof(string));
            product_dt.Columns.Add("상품", typeof(string));
            product_dt.Columns.Add("수량", typeof(int));
            product_dt.Columns.Add("포장", typeof(int));

            productGridView.DataSource = product_dt;

            for (int i = 0; i < productGridView.ColumnCount; i++)
            {
                productGridView.Columns[i].TextAlignment = ContentAlignment.MiddleCenter;
            }

            productGridView.Columns["상품"].TextAlignment = ContentAlignment.MiddleLeft;
            productGridView.Columns["상품"].DisableHTMLRendering = false;



            productGridView.Columns["상품코드"].IsVisible = false;
            productGridView.Columns["상품바코드"].IsVisible = false;
            productGridView.Columns["상품명"].IsVisible = false;
            productGridView.Columns["수량"].MinWidth = 35;
            productGridView.Columns["수량"].MaxWidth = 35;
            productGridView.Columns["포장"].MinWidth = 35;
            productGridView.Columns["포장"].MaxWidth = 35;

            productGridView.Columns["상품"].WrapText = true;

            productGridView.MasterView.TableHeaderRow.MinHeight = 30;

            productGridView.TableElement.RowHeaderColumnWidth = 0;

            productGridView.BestFitColumns();

            IxnoRia.Common.GridViewLocalization gridViewLocalization = new IxnoRia.Common.GridViewLocalization();
            Telerik.WinControls.Localization.LocalizationProvider<Telerik.WinControls.UI.Localization.RadGridLocalizationProvider>.CurrentProvider = gridViewLocalization;

            ConditionalFormattingObject obj1 = new ConditionalFormattingObject("Pakced", ConditionTypes.Equal, "0", "", true);
            obj1.RowBackColor = Color.PaleGreen;
            productGridView.Columns["수량"].ConditionalFormattingObjectList.Add(obj1);


        }



        

        private void Recording_timer_Tick(object sender, EventArgs e)
        {
            log.Debug($"레코딩 타이머 종료 ({recording_timer.Interval})");
            DialogResult dialogResult = messageBoxTimeout($"지정된 최대 레코딩 시간 ({GlobalValues.GlobalValue.Recording.STOP_TIMEOUT}분) 되었습니다. 레코딩을 종료하시겠습니까?", "오류", MessageBoxButtons.OKCancel, RadMessageIcon.Error);
            log.Debug($"DialogResult : {dialogResult}");
            if ((dialogResult == DialogResult.Cancel))
            {
                return;
            }
            recording_timer.Stop();
            if (_mediaFoundationNet.IsRecording)
            {
                finishRecording(recording_tracking_number);
            }
        }
        
        //파일 싱크 초기화
        private void InitializeFileSync()
        {
            _fileSync = new FileSync();
            _fileSync.startFileSyncEvent += StartFileSyncEvent;
            _fileSync.finishFileSyncEvent += FinishFileSyncEvent;
        }

        private void StartFileSyncEvent()
        {
            SetFileSyncEvent(true);
        }

        private void FinishFileSyncEvent()
        {
            SetFileSyncEvent(false);
        }

        private delegate void SetFileSyncEventCallBack(bool isVisible);

        //싱크 파일 존재여부
        private void SetFileSyncEvent(bool isVisible)
        {
            if (InProcessingLabel.InvokeRequired)
            {
                SetFileSyncEventCallBack d = new SetFileSyncEventCallBack(SetFileSyncEvent);
                Invoke(d, new object[] { isVisible });
            }
            else
            {
                log.Debug($"FileSyncEvent:{isVisible}");
                InProcessingLabel.Visible = isVisible;
            }
        }

        //폼 로딩
        private void MiniPackingRecordForm_DirectShow_Load(object sender, EventArgs e)
        {
            int index = 0;


            //비디오 사용 체크
            index = _mediaFoundationNet.GetCameraList().IndexOf(GlobalValues.GlobalValue.Recording.VIDEO);
            if (index >= 0)
            {
                log.Debug($"카메라 초기화 (비디오) : 성공({GlobalValues.GlobalValue.Recording.VIDEO})");
                camera_success_video = true;
            }
            else
            {
                log.Error($"카메라 초기화 (비디오) : 오류 ({GlobalValues.GlobalValue.Recording.VIDEO})");
                return;
            }

            //오디오 환경설정 체크
            index = _mediaFoundationNet.GetAudioList().IndexOf(GlobalValues.GlobalValue.Recording.AUDIO);
            if (index >= 0)
            {
                log.Debug($"카메라 초기화 (오디오) : 성공({GlobalValues.GlobalValue.Recording.AUDIO})");
                camera_success_audio = true;
            }
            else
            {
                log.Error($"카메라 초기화 (오디오) : 오류 ({GlobalValues.GlobalValue.Recording.AUDIO})");
                return;
            }

            //해상도 환경설정 체크
            List<string> list = _mediaFoundationNet.GetResolutionList(GlobalValues.GlobalValue.Recording.VIDEO);
            string resolution = $"{GlobalValues.GlobalValue.Recording.TYPE} : {GlobalValues.GlobalValue.Recording.WIDTH} X {GlobalValues.GlobalValue.Recording.HEIGHT} [{GlobalValues.GlobalValue.Recording.FPS} FPS]";
            index = list.IndexOf(resolution);
            if (index >= 0)
            {
                log.Debug($"카메라 초기화 (해상도) : 성공({resolution})");
                cameraLabel.Text = $"MF : {GlobalValues.GlobalValue.Recording.VIDEO}";
                resolutionLabel.Text = resolution;

                camera_success_resolution = true;
            }
            else
            {
                log.Error($"카메라 초기화 (해상도) : 오류({resolution})");
            }


            if (camera_success_audio && camera_success_resolution && camera_success_video)
            {
                camera_success = true;
            }



            if (camera_success)
            {
                _mediaFoundationNet.InitilaizeCarmera(previewPanel.Handle, GlobalValues.GlobalValue.Recording.VIDEO, resolution);
            }
            if (GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
            {
                LoadPorductList();
            }
        }

        //폼 로드 (쉐이프 없음)
        private void MiniPackingRecordForm_DirectShow_Shown(object sender, EventArgs e)
        {
            if (!camera_success)
            {
                RadMessageBox.Show($"카메라가 연결되지 않았거나 설정에 문제가 있습니다.\n({GlobalValues.GlobalValue.Recording.VIDEO})", "카메라 오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                this.Close();
            }

            //WMS 연결
            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                if (!InitializeWMS())
                {
                    RadMessageBox.Show("WMS 시스템과의 연동에 문제가 있습니다. 고객센터로 문의 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    this.Close();
                }

                if (wms_run_type == "WEB")
                {
                    var result = Task.Run(() => InitializeEdgeBrowser()).Result;
                    if (!result.Success)
                    {
                        RadMessageBox.Show($"{result.Message}", "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        this.Close();
                    }
                }
            }            
            
            trackingNumberTextBox.Focus();
        }

        //폼 종료
        private void MiniPackingRecordForm_DirectShow_FormClosing(object sender, FormClosingEventArgs e)
        {
            log.Debug("FormClosing");
            if (_mediaFoundationNet.IsRecording)
            {
                if (RadMessageBox.Show("현재 동영상 촬영중입니다. 종료하시겠습니까?", "촬영중", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    finishRecording(recording_tracking_number);
                    e.Cancel = true;
                    return;
                }
                e.Cancel = true;
                return;
            }

            if (_fileSync.IsThreading)
            {
                RadMessageBox.Show($"아직 처리중인 동영상 파일이 {_fileSync.Count + 1}개 있습니다. 완료 후, 종료하시기 바랍니다.", "", MessageBoxButtons.OK, RadMessageIcon.Info);
                e.Cancel = true;
                return;
            }
            _mediaFoundationNet.Dispose();
        }

        //카메라 초기화
        private void InitializeCamera()
        {
            _mediaFoundationNet = new MediaFoundationNet();
        }

        //WMS 초기화
        private bool InitializeWMS()
        {
            var result = false;
            wms_dll_file = $"{Application.StartupPath}\\{GlobalValues.GlobalValue.WMS.CODE}.dll";
            log.Info($"고객 DLL FILE : {wms_dll_file}");

            if (!System.IO.File.Exists(wms_dll_file))
            {
                log.Error("WMS 연동 DLL 파일이 존재하지 않습니다.");
                return result;
            }

            wms_assembly = Assembly.LoadFile(wms_dll_file);

            if (wms_assembly == null)
            {
                log.Error("WMS 연동 DLL 파일 로드 중 오류가 발생하였습니다.");
                return result;
            }

            Module[] modules = wms_assembly.GetModules();
            foreach (var temp in modules)
            {
                log.Debug("MODULE : " + temp.Name);
            }

            if (modules.Length == 0)
            {
                log.Error("WMS 연동 DLL 파일내 Module이 0 개 입니다.");
                return result;
            }

            wms_type = modules[0].GetType($"{GlobalValues.GlobalValue.WMS.CODE}.WMS");

            if (wms_type == null)
            {
                log.Error("WMS 연동 DLL 파일내 Type 이 Null 입니다.");
                return result;
            }

            wms_object = Activator.CreateInstance(wms_type);

            if (wms_object == null)
            {
                log.Error("WMS 연동 DLL 파일의 Instance 생성 중 오류가 발생하였습니다.");
                return result;
            }

            log.Debug("WMS NAME : " + wms_type.GetProperty("Name").GetValue(wms_object).ToString());
            wms_run_type = wms_type.GetProperty("Type").GetValue(wms_object).ToString();
            log.Debug("WMS RUN TYPE : " + wms_run_type);
            wms_type.GetProperty("CustomerID").SetValue(wms_object, GlobalValues.GlobalValue.WMS.ID);
            log.Debug("WMS ID : " + wms_type.GetProperty("CustomerID").GetValue(wms_object).ToString());

            return true;
        }
       

        //촬영 시작/종료 버튼 클릭
        private void recordingButton_Click(object sender, EventArgs e)
        {
            if (_mediaFoundationNet.IsRecording)
            {
                finishRecording(recording_tracking_number);
                return;
            }

            if (trackingNumberTextBox.Text != "2016090600005" && trackingNumberTextBox.Text != "2016090600006" && trackingNumberTextBox.Text != "2016090600001" && trackingNumberTextBox.Text != "2016090600002")
            {
                startRecording(trackingNumberTextBox.Text);
                return;
            }

             log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
             initializeInputTrackingNumber();

        }

        //촬영취소 버튼 클릭
        private void cancelButton_Click(object sender, EventArgs e)
        {
            cancelRecording();
        }

        //포장 촬영시작
        private void startRecording(string tracking_number)
        {
            log.Debug($"송장번호 : {tracking_number}");

            bool isReRecording = false; //재촬영 여부

            removeStatusTextElement();

            //카메라 체크
            if (!camera_success)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("카메라 오류가 발생하였습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                initializeInputTrackingNumber();
                return;
            }

            //송장번호 체크
            if (tracking_number == "")
            {
                initializeInputTrackingNumber();
                return;
            }

            //촬영중 체크
            if (_mediaFoundationNet.IsRecording)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show("이미 포장 동영상이 촬영중입니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                
                initializeInputTrackingNumber();
                return;
            }

            //포장 제한 횟수 체크
            if (!GlobalValues.GlobalValue.Database.USE_SQLITE_DB && !GlobalValues.GlobalValue.Database.USE_LOCAL_DB && GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
            {
                setStatusTextElement(Resources.error_20x20, $"촬영 가능 횟수 초과 ({GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT}회)");
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout($"사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT}회)", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show($"사용 가능한 포장 촬영 횟수를 모두 사용하였습니다. ({GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT}회)", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                initializeInputTrackingNumber();
                return;
            }

            //반품 동영상 있음 체크
            int refund_count = 0;
            string strSQL = $"SELECT tracking_number FROM packing_record WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}' AND type = '반품'";
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqLite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                refund_count = sqLite.QueryEx(strSQL).Rows.Count;
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                refund_count = mySQL.QueryEx(strSQL).Rows.Count;
            }

            if (refund_count > 0)
            {
                setStatusTextElement(Resources.error_20x20, "반품 동영상 있음 (" + tracking_number + ")");

                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout($"해당 송장번호 ({tracking_number}) 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                else
                {
                    RadMessageBox.Show($"해당 송장번호 ({tracking_number}) 에 대한 반품 동영상이 존재합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                }

                initializeInputTrackingNumber();
                return;
            }

            //포장 동영상 있음 체크
            int packing_count = 0;
            strSQL = $"SELECT tracking_number FROM packing_record WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}' AND type = '포장'";
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqLite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                packing_count = sqLite.QueryEx(strSQL).Rows.Count;
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                packing_count = mySQL.QueryEx(strSQL).Rows.Count;
            }

            if (packing_count > 0)
            {
                if (Telerik.WinControls.RadMessageBox.Show("해당 송장번호에 대한 포장 동영상이 존재합니다. 다시 촬영하시겠습니까?", "", MessageBoxButtons.YesNo, RadMessageIcon.Exclamation) == DialogResult.No)
                {
                    setStatusTextElement(Resources.error_20x20, "포장 동영상 있음 (" + tracking_number + ") ");
                    initializeInputTrackingNumber();
                    return;
                }
                isReRecording = true;   //포장 동영상이 있어서 재촬영
            }


            //WMS 주문 조회, 검수대상 있는 상품 갯수 조회
            string order_number = "";
            string customer_name = "";
            string customer_phone = "";
            string carrier_name = "";
            string m_tracking_number = tracking_number;

            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                //wms 주문리스트 조회
                string wms_result = "";
                if (wms_async)  // 비동기 실행 체크
                {
                    wms_result = Task.Run(() => OrderListAsync(tracking_number)).Result;
                }
                else
                {
                    wms_result = OrderList(tracking_number);
                }

                wms_orders = JsonConvert.DeserializeObject<Orders>(wms_result);
                if (!wms_orders.Success)
                {
                    statusLabelElement.Image = Resources.error_20x20;
                    setStatusTextElement(Resources.error_20x20, wms_orders.Message + " (" + tracking_number + ")");
                    initializeInputTrackingNumber();
                    wms_orders = null;
                    return;
                }

                if (wms_orders.Product.Count == 0)
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout($"해당 주문이 존재하지 않습니다. (송장번호 : {tracking_number})", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show($"해당 주문이 존재하지 않습니다. (송장번호 : {tracking_number})", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    initializeInputTrackingNumber();
                    wms_orders = null;
                    return;


                }


                customerNameLabel.Text = wms_orders.Customer.Name;

                //상품 리스트 작성
                foreach (var product in wms_orders.Product)
                {
                    DataRow dr = product_dt.NewRow();
                    dr["상품코드"] = product.Code;
                    dr["상품바코드"] = product.Barcode;
                    dr["상품명"] = product.Name;
                    dr["수량"] = product.Quantity;
                    dr["포장"] = 0;


                    if (GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                    {
                        DataRow[] rows = product_list_dt.Select($"code = '{product.Code}'");

                        if (rows.Count() > 0)
                        {
                            if (product.Barcode == "")
                            {
                                dr["상품바코드"] = rows[0]["barcode"];
                            }
                            dr["상품명"] = rows[0]["name"];
                        }
                    }                    

                    dr["상품"] = $"<html>{dr["상품바코드"]}<br><color=0,0,0>{dr["상품명"]}</html>";

                    product_dt.Rows.Add(dr);
                }
            }

            //DB 주문리스트 조회, 검수대상 있는 상품 갯수 조회
            else if (GlobalValues.GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value)
            {
                strSQL = "SELECT order_number AS `주문번호`," +
                    "carrier_name AS `택배사`, " +
                    "tracking_number AS '송장번호'," +
                    "product_code AS `상품코드`," +
                    "product_barcode AS `상품바코드`," +
                    "product_name AS `상품명`, " +
                    "option_name AS `옵션명`," +
                    "quantity AS `수량`, " +
                    "customer_name AS `고객명`," +
                    "customer_phone1 AS `연락처1`," +
                    "customer_phone2 AS `연락처2`," +
                    "customer_address AS `배송주소`, " +
                    "delivery_message AS `배송메모` " +
                    " FROM sales_record";

                strSQL += $" WHERE customer_id='{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}'";

                DataTable dt = null;

                if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
                {
                    SQLite sqLite1 = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                    dt = sqLite1.QueryEx(strSQL);
                }
                else
                {
                    MySQL mySQL1 = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);

                    dt = mySQL1.QueryEx(strSQL);
                }

                if (dt.Rows.Count > 0)
               {
                    order_number = dt.Rows[0]["주문번호"].ToString();
                    customer_name = dt.Rows[0]["고객명"].ToString();
                    customer_phone = dt.Rows[0]["연락처1"].ToString();
                    carrier_name = dt.Rows[0]["택배사"].ToString(); 
                    m_tracking_number = dt.Rows[0]["송장번호"].ToString();

                    customerNameLabel.Text = customer_name;

                    //상품 리스트 작성
                    foreach (DataRow item in dt.Rows)
                    {
                        DataRow dr = product_dt.NewRow();
                        dr["상품코드"] = item["상품코드"].ToString();
                        dr["상품바코드"] = item["상품바코드"].ToString();
                        dr["상품명"] = item["상품명"].ToString();
                        dr["수량"] = Convert.ToInt32(item["수량"]);
                        dr["포장"] = 0;

                        //상품 DB 조회 여부
                        if (GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                        {
                            DataRow[] rows = product_list_dt.Select($"code = '{item["상품코드"].ToString()}'");


                            if (rows.Count() > 0)
                            {
                                if (item["상품바코드"].ToString() == "")
                                {
                                    dr["상품바코드"] = rows[0]["barcode"];
                                }
                                dr["상품명"] = rows[0]["name"];
                            }
                        }

                        dr["상품"] = $"<html>{dr["상품바코드"]}<br><color=0,0,0>{dr["상품명"]}</html>";

                        product_dt.Rows.Add(dr);
                    }
                }
                else
                {
                    setStatusTextElement(Resources.error_20x20, "주문 없음 (" + tracking_number + ")");
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("해당 주문이 존재하지 않습니다.  (송장번호 : " + tracking_number + ")", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();
                    return;
                }
            }


            //DB에 업데이트
            if (!isReRecording)
            {
                strSQL = "INSERT INTO packing_record " +
                    "(customer_id,user_id,type,carrier_name,tracking_number,order_number,customer_name,customer_phone)" +
                    $" VALUES ('{GlobalValues.GlobalValue.Customer.ID}','{GlobalValues.GlobalValue.Customer.LOGIN_USER}','포장','{SqlText(carrier_name)}','{SqlText(m_tracking_number)}','{SqlText(order_number)}','{SqlText(customer_name)}','{SqlText(customer_phone)}')";
            }
            else
            {
                strSQL = $"UPDATE packing_record SET file_name = '', file_size = 0, file_duration='',short_path = '', path = '', user_url = '',record_time = NULL, upload_time = NULL, upload_result = '' WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}'";
            }

            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqLite1 = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                sqLite1.NonQueryEx(strSQL);
            }
            else
            {
                MySQL mySQL1 = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                mySQL1.NonQueryEx(strSQL);
            }

            //사운드 플레이
            if (GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_start.wav");
            }

            //송장번호 라벨 설정
            recording_tracking_number = tracking_number;
            setRecordingLabel(tracking_number);

            if (checkOrderToggleSwitch.Value)
            {
                initializeInputTrackingNumber();
                initializeInputProductBarcode();
            }
            else
            {
                initializeInputTrackingNumber();
            }

            //녹화버튼 표시변경
            recordingButton.Text = "촬영종료";
            recordingButton.BackColor = Color.LightCoral;

            //포장 촬영 횟수 증감
            recording_count++;

            //파일명 작성
            mp4_file_name = $"{tracking_number}.mp4";
            string file_path = $"{GlobalValues.GlobalValue.Recording.SAVE_PATH}\\{mp4_file_name}";
            System.IO.FileInfo videoFile = new System.IO.FileInfo(file_path);

            //해당 파일이 존재하면 삭제
            if (videoFile.Exists)
            {
                log.Debug("파일 있음");
                videoFile.Delete();
            }


            //자동종료 설정 체크
            if (GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 시작");
                recording_timer.Start();
            }

            _mediaFoundationNet.StartRecording(tracking_number, file_path);
        }

        //포장 촬영종료
        private void finishRecording(string tracking_number)
        {
            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            //자동종료 설정 체크
            if (GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }


            //녹화 중지
            _mediaFoundationNet.StopRecording();

            initializeRecordingLabel();
            initializeProductList();
            initializeSerialList();
            initializeInputProductBarcode();
            initializeInputTrackingNumber();

            //녹화버튼 표시변경
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;

            //사운드 플레이
            if (GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_finish.wav");
            }

            //포장 촬영횟수 체크
            bool warning = false;
            bool error = false;
            int rate = Convert.ToInt32(((double)recording_count / (double)GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            if (rate >= 90 && rate < 100)
            {
                warning = true;
            }
            else if (rate >= 100)
            {
                rate = 100; //100% 이상으로 표시될경우 처리
                error = true;
            }
            string usedSizeText = $"{rate}% 사용중 ({recording_count}/{GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT})";
            SetUsedCountSize(warning, error, usedSizeText, rate);

            //촬영상태바 변경
            setStatusTextElement(Resources.approval_20x20, "동영상 녹화 완료 (" + tracking_number + ")");


            //파일크기, 촬영시간 체크
            int fileSize = MediaSize(mp4_file_name);
            string duration = MediaDuration(mp4_file_name);

            //동영상 정보 DB에 업데이트
            string strSQL = $"SELECT * FROM packing_record WHERE customer_id='{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}' AND type = '포장' ORDER BY seq DESC LIMIT 1";

            var serial1 = string.Join(",", serialCheckedDropDownList.Items.Cast<RadListDataItem>().Select(i => i.Text));
            log.Debug($"SERIAL : {serial1}");

            string m_user_url = "";
            if (GlobalValues.GlobalValue.VideoServer.USE)
            {
                m_user_url = GlobalValues.GlobalValue.VideoServer.URL + "/video?tracking=" + tracking_number;
            }

            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqLite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                DataTable dt = sqLite.QueryEx(strSQL);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    strSQL = $"UPDATE packing_record SET file_name = '{SqlText(mp4_file_name)}',record_time = datetime('now','localtime'),file_size = {fileSize},file_duration='{SqlText(duration)}',user_url= '{SqlText(m_user_url)}',serial = '{SqlText(serial1)}' WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}'";

                    sqLite.NonQueryEx(strSQL);
                }

            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                DataTable dt = mySQL.QueryEx(strSQL);
                if (dt.Rows.Count > 0)
                {
                    int seq = Convert.ToInt32(dt.Rows[0]["seq"]);
                    strSQL = $"UPDATE packing_record SET file_name = '{SqlText(mp4_file_name)}', record_time = NOW(),file_size = {fileSize},file_duration='{SqlText(duration)}', user_url= '{SqlText(m_user_url)}', serial = '{SqlText(serial1)}' WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(tracking_number)}'";
                    mySQL.NonQueryEx(strSQL);
                }
            }

            //WMS 업데이트
            if (GlobalValues.GlobalValue.WMS.USE && GlobalValues.GlobalValue.WMS.ENABLE)
            {
                log.Debug("레코딩 WMS 업데이트");
                Updates updates = new Updates();

                updates.Type = "포장";
                updates.Serial = serial1;
                updates.TrackingNumber = tracking_number;
                updates.OrderNumber = wms_orders.OrderNumber;
                updates.ConfirmNumber = wms_orders.ConfirmNumber;
                updates.Market = wms_orders.Market;
                updates.Carrier = wms_orders.Carrier;

                Customer customer = new Customer();
                customer.Name = wms_orders.Customer.Name;
                customer.Address = wms_orders.Customer.Address;
                customer.Phone = wms_orders.Customer.Phone;
                customer.Memo = wms_orders.Customer.Memo;

                Video video = new Video();
                video.RecordingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                video.File = mp4_file_name;
                video.Size = fileSize;
                video.Length = duration;
                video.Url = m_user_url;

                updates.customer = customer;
                updates.video = video;

                string updateJson = JsonConvert.SerializeObject(updates, Newtonsoft.Json.Formatting.Indented);

                TaskResult result;

                if (wms_async)  // 비동기 실행 체크
                {
                    result = Task.Run(() => UpdateAsync(updateJson)).Result;
                }
                else
                {
                    result = Update(updateJson);
                }
                
                if (!result.Success)
                {
                    RadMessageBox.Show(result.Message, "", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                
                wms_orders = null;
            }


            //파일 업로드 사용 체크
            if (GlobalValues.GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                _fileSync.Add(mp4_file_name);
            }

        }

        //사운드 플레이
        private void PlayWav(string soundResource)
        {
            log.Debug($"PlayWav : {soundResource}");
            System.IO.Stream ressourceStream = assembly.GetManifestResourceStream(soundResource);
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer.Dispose();
                soundPlayer = null;
            }
            soundPlayer = new SoundPlayer(ressourceStream);
            soundPlayer.Play();
        }



        /// <summary>
        /// 촬영 취소
        /// </summary>
        private void cancelRecording()
        {

            if (!camera_success || !_mediaFoundationNet.IsRecording)
            {
                initializeInputTrackingNumber();
                return;
            }

            //자동종료 설정 체크
            if (GlobalValues.GlobalValue.Recording.USE_AUTO_STOP)
            {
                log.Debug("레코딩 타이머 종료");
                recording_timer.Stop();
            }


            //녹화 중지
            _mediaFoundationNet.StopRecording();


            //녹화버튼 표시변경
            recordingButton.Text = "촬영시작";
            recordingButton.BackColor = Color.RoyalBlue;

            //사운드 플레이
            if (GlobalValues.GlobalValue.Setting.VOICE_NOTIFICATION && SPEAKER_ON)
            {
                PlayWav("IxnoRia.Sound.packing_cancel.wav");
            }

            //촬영상태바 변경
            setStatusTextElement(null, "동영상 녹화 취소 (" + recording_tracking_number + ")");


            initializeProductList();
            initializeSerialList();
            initializeInputTrackingNumber();

            //동영상 정보 DB에서 삭제
            string strSQL = $"SELECT * FROM packing_record WHERE customer_id='{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(recording_tracking_number)}' AND type = '포장' ORDER BY seq DESC LIMIT 1";
            string filePathName;

            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqLite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                if (sqLite.QueryEx(strSQL).Rows.Count > 0)
                {
                    strSQL = $"DELETE FROM packing_record WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(recording_tracking_number)}' AND type = '포장'";

                    sqLite.NonQueryEx(strSQL);
                }
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                if (mySQL.QueryEx(strSQL).Rows.Count > 0)
                {
                    strSQL = $"DELETE FROM packing_record WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}' AND tracking_number = '{SqlText(recording_tracking_number)}' AND type = '포장'";
                    mySQL.NonQueryEx(strSQL);
                }
            }
            filePathName = $"{GlobalValues.GlobalValue.Recording.SAVE_PATH}\\{recording_tracking_number}.mp4";
            if (System.IO.File.Exists(filePathName))
            {
                System.IO.File.Delete(filePathName);
            }
            initializeRecordingLabel();
        }

        //포장 촬영 카운트
        private void PackingCount()
        {
            MySQL mySQL = new MySQL();

            log.Debug($"최대 촬영 가능 수 : {GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT}");
            string strSQL = "SELECT NOW()";
            DateTime s_now = Convert.ToDateTime(mySQL.Query(strSQL).Rows[0]["NOW()"]);


            log.Debug($"현재 시간 : {s_now.ToString("yyyy-MM-dd HH:mm:ss")}");
            string firstDay = $"{s_now.Year}-{s_now.Month:D2}-01 00:00:00";
            string lastDay = $"{s_now.Year}-{s_now.Month:D2}-{DateTime.DaysInMonth(s_now.Year, s_now.Month)} 23:59:59";


            //SQLITE DB 리미트 체크는 쿼리 익셉션이 발생 할수도 있으므로 쿼리 수정
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                strSQL = $"SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}'";
                strSQL += $" AND record_time between datetime('{firstDay}') and datetime('{lastDay}')";
                SQLite sqLite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                recording_count = Convert.ToInt32(sqLite.QueryEx(strSQL).Rows[0]["COUNT(seq)"]);
            }
            else
            {
                strSQL = $"SELECT COUNT(seq) FROM packing_record WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}'";
                strSQL += $" AND record_time between date_format('{firstDay}','%Y-%m-%d %H:%i:%s') and date_format('{lastDay}','%Y-%m-%d  %H:%i:%s')";
                MySQL dataBase = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                recording_count = Convert.ToInt32(dataBase.QueryEx(strSQL).Rows[0]["COUNT(seq)"]);
            }

            log.Debug($"촬영 수 : {recording_count}");

            //1. 사용 % 확인
            //2. 90%(Warning), 100%(Error) 일 경우 경고창으로 표시
            bool warning = false;
            bool error = false;

            int rate = Convert.ToInt32(((double)recording_count / (double)GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT) * 100);
            log.Debug($"촬영 % : {rate}");
            if (rate >= 90 && rate < 100)
            {
                warning = true;
            }
            else if (rate >= 100)
            {
                error = true;
            }

            string usedSizeText = $"{rate}% 사용중 ({recording_count}/{GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT})";

            SetUsedCountSize(warning, error, usedSizeText, rate);
        }
        
        public bool IsRecording()
        {
            return _mediaFoundationNet.IsRecording;
        }

        public bool IsFileSync()
        {
            return _fileSync.IsThreading;
        }

        private delegate void InputTrackingNumberCallBack(string barcode);
        public void InputTrackingNumber(string barcode)
        {
            log.Debug($"바코드 이벤트 : {barcode}");
            if (trackingNumberTextBox.InvokeRequired)
            {
                InputTrackingNumberCallBack cb = new InputTrackingNumberCallBack(InputTrackingNumber);
                Invoke(cb, new object[] { barcode });
            }
            else
            {
                string trackingNumber = barcode.Replace("\r", "").Replace("\n", "");

                trackingNumberTextBox.Text = trackingNumber;
                if (!_mediaFoundationNet.IsRecording)
                {
                    if (trackingNumber != "2016090600005" && trackingNumber != "2016090600006" && trackingNumber != "2016090600001" && trackingNumber != "2016090600002")
                    {
                        startRecording(trackingNumber);
                        return;
                    }


                    log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumber);
                    initializeInputTrackingNumber();

                    return;
                }

                log.Debug("바코드 입력 무시(촬영중) : " + trackingNumber);
                initializeInputTrackingNumber();
            }
        }




        private delegate void InputBarcodeCallBack(string barcode);
        //바코드 스캔
        public void InputBarcode(string barcode)
        {
            log.Debug($"상품 바코드 이벤트 :{barcode}");

            if (barcodeTextBox.InvokeRequired)
            {
                InputBarcodeCallBack cb = new InputBarcodeCallBack(InputBarcode);
                Invoke(cb, new object[] { barcode });
            }
            else
            {
                //CR/LF 문자 제거
                string m_barcode = barcode.Replace("\r", "").Replace("\n", "");



                //검수 기능 사용상태 체크
                if (!checkOrderToggleSwitch.Value)
                {
                    trackingNumberTextBox.Text = m_barcode;
                }
                else
                {
                    //시리얼 번호 입력 상태 체크
                    if (serialTextBox.ContainsFocus)
                    {
                        serialTextBox.Text = m_barcode;
                        addSerialNumber(m_barcode);
                        return;
                    }

                    barcodeTextBox.Text = m_barcode;

                }

                if (_mediaFoundationNet.IsRecording)
                {
                    if (recording_tracking_number == m_barcode)
                    {
                        if (checkOrderToggleSwitch.Value)
                        {

                            if (product_dt.Select("수량 > 0").Length > 0)
                            {
                                barcodeTextBox.Text = "";

                                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }

                                initializeInputProductBarcode();
                                return;
                            }
                            else
                            {
                                finishRecording(recording_tracking_number);
                                return;
                            }
                        }
                        else
                        {
                            finishRecording(recording_tracking_number);
                            return;
                        }
                    }
                    else if (m_barcode == "2016090600005")
                    {
                        finishRecording(recording_tracking_number);
                        return;
                    }
                    else if (m_barcode == "2016090600006")
                    {
                        cancelRecording();
                        return;
                    }
                    else if (m_barcode == "2016090600001")
                    {
                        packAll();
                        initializeInputProductBarcode();
                        return;
                    }
                    else if (m_barcode == "2016090600002")
                    {
                        unpackAll();
                        initializeInputProductBarcode();
                        return;
                    }
                    else if (!checkOrderToggleSwitch.Value)
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + m_barcode);
                        initializeInputTrackingNumber();
                    }
                    else
                    {
                        log.Debug("상품 바코드 처리 : " + m_barcode);
                        packProduct(m_barcode);
                    }
                }
                else
                {
                    log.Debug("바코드 입력 무시(촬영중아님) : " + m_barcode);

                    if (!checkOrderToggleSwitch.Value)
                    {
                        initializeInputTrackingNumber();
                    }
                    else
                    {
                        initializeInputProductBarcode();
                    }
                }
            }
        }



        //레이블 송장번호 표시
        private void setRecordingLabel(string tracking_number)
        {
            recording_tracking_number = tracking_number;
            recordingLabel.Text = "● " + tracking_number;
            recordingLabel.Visible = true;
        }

        //레이블 송장번호 초기화
        private void initializeRecordingLabel()
        {
            recording_tracking_number = "";
            customerNameLabel.Text = "";
            recordingLabel.Text = "";
            recordingLabel.Visible = false;
        }

        //주문번호 초기화
        private void initializeInputTrackingNumber()
        {
            barcodeTextBox.Text = "";
            trackingNumberTextBox.Text = "";
            trackingNumberTextBox.Focus();
        }

        //촬영상품바코드 초기화
        private void initializeInputProductBarcode()
        {
            barcodeTextBox.Text = "";
            barcodeTextBox.Focus();
        }

        //상품그리드 초기화
        private void initializeProductList()
        {
            product_dt.Rows.Clear();
        }

        //상태바 텍스트, 아이콘 표시
        private void setStatusTextElement(Image image, string statusText)
        {
            statusLabelElement.Image = image;
            statusLabelElement.Text = statusText;
        }
        //상태바 텍스트 아이콘 초기화
        private void removeStatusTextElement()
        {
            statusLabelElement.Image = null;
            statusLabelElement.Text = "";
        }


        //송장번호 텍스트박스 엔터버튼 이벤트
        private void trackingNumberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                //촬영중
                if (_mediaFoundationNet.IsRecording)
                {
                    if (trackingNumberTextBox.Text == recording_tracking_number)
                    {
                        //상품 바코드 처리
                        if (checkOrderToggleSwitch.Value)
                        {
                            if (product_dt.Select("수량 > 0").Length > 0)
                            {
                                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                                {
                                    messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }
                                else
                                {
                                    RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                                }

                                initializeInputTrackingNumber();
                                initializeInputProductBarcode();
                                return;
                            }
                            else
                            {
                                finishRecording(recording_tracking_number);
                                return;
                            }
                        }
                        else
                        {
                            finishRecording(recording_tracking_number);
                            return;
                        }
                    }
                    else if (trackingNumberTextBox.Text == "2016090600005")
                    {
                        finishRecording(recording_tracking_number);
                        return;
                    }
                    else if (trackingNumberTextBox.Text == "2016090600006")
                    {
                        cancelRecording();
                        return;
                    }
                    else
                    {
                        log.Debug("바코드 입력 무시(촬영중) : " + trackingNumberTextBox.Text);
                        initializeInputTrackingNumber();

                        //상품 바코드 처리
                        if (checkOrderToggleSwitch.Value)
                        {
                            initializeInputProductBarcode();
                        }
                    }
                }
                else
                {
                    if (trackingNumberTextBox.Text != "2016090600005" && trackingNumberTextBox.Text != "2016090600006" && trackingNumberTextBox.Text != "2016090600001" && trackingNumberTextBox.Text != "2016090600002")
                    {
                        startRecording(trackingNumberTextBox.Text);
                        return;
                    }

                    log.Debug("바코드 입력 무시(촬영중아님) : " + trackingNumberTextBox.Text);
                    initializeInputTrackingNumber();
                }
            }
        }

        //상품바코드 엔터버튼 이벤트
        private void barcodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                //촬영중
                if (_mediaFoundationNet.IsRecording)
                {
                    //상품 바코드 처리
                    packProduct(barcodeTextBox.Text);
                }
                else
                {
                    log.Debug($"바코드 입력 무시(촬영중아님) : {barcodeTextBox.Text}");
                    initializeInputTrackingNumber();
                }
            }
        }


        private void SetUsedCountSize(bool warning, bool error, string text, int usedSizePercent)
        {
            //로컬 DB 사용시 Status Bar 용량 표시하지 않음.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB || GlobalValues.GlobalValue.Database.USE_LOCAL_DB)
            {
                return;
            }

            if (radStatusStrip1.InvokeRequired)
            {
                SetUsedStorageSizeCallBack d = new SetUsedStorageSizeCallBack(SetUsedCountSize);
                Invoke(d, new object[] { warning, error, text, usedSizePercent });
            }
            else
            {
                if (warning)
                {
                    warningLabelElement.Visibility = ElementVisibility.Visible;
                    warningLabelElement.ToolTipText = "포장 동영상 저장 공간의 90% 이상 사용중입니다.";
                }
                else
                {
                    warningLabelElement.Visibility = ElementVisibility.Collapsed;
                }

                if (error)
                {
                    errorLabelElement.Visibility = ElementVisibility.Visible;
                    errorLabelElement.ToolTipText = "포장 동영상 저장 공간의 100% 사용하였습니다.";
                }
                else
                {
                    errorLabelElement.Visibility = ElementVisibility.Collapsed;
                }

            }
        }

        //메시지 박스 Timeout 설정
        private DialogResult messageBoxTimeout(string message, string title, MessageBoxButtons messageBoxButtons, RadMessageIcon radMessageIcon)
        {
            //자동 닫기 설정시
            messagebox_timer = new System.Windows.Forms.Timer();
            messagebox_count = 0;

            messagebox_timer.Interval = messagebox_internal;
            messagebox_timer.Tick += messageboxTimer_tick;
            messagebox_timer.Start();
            DialogResult dialogResult = RadMessageBox.Show(message, title, messageBoxButtons, radMessageIcon);
            log.Debug("messageBoxTimeout-End");
            messagebox_timer.Stop();
            messagebox_timer.Dispose();

            return dialogResult;
        }

        //메시지박스 Tick
        private void messageboxTimer_tick(object sender, EventArgs e)
        {
            if (messagebox_count == 0)
            {
                messagebox_button_text = RadMessageBox.Instance.Controls["radButton1"].Text;
            }

            messagebox_count++;

            RadMessageBox.Instance.Controls["radButton1"].Text = $"{messagebox_button_text} ({GlobalValues.GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME - messagebox_count})";
            if (messagebox_count >= GlobalValues.GlobalValue.Screen.AUTO_POPUP_CLOSE_TIME)
            {
                messagebox_timer.Stop();
                RadMessageBox.Instance.DialogResult = DialogResult.OK;
                RadMessageBox.Instance.Close();
            }
        }


        //검수기능 설정 변경 요청
        private void checkOrderToggleSwitch_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (_mediaFoundationNet != null)
            {
                if (!_mediaFoundationNet.IsRecording)
                {
                    initializeInputTrackingNumber();
                }
                else
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show("동영상 촬영중에는 검수모드 설정을 변경할 수 없습니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputTrackingNumber();
                    e.Cancel = true;
                }
            }
        }

        //도움말 표시
        private void helpLabelElement_Click(object sender, EventArgs e)
        {
            Process.Start("https://help.example/ixnoria/78");
        }

        //검수모드 표시 상태변경
        private void checkOrderToggleSwitch_ValueChanged(object sender, EventArgs e)
        {
            if (checkOrderToggleSwitch.Value)
            {
                int x = this.Location.X;
                int y = this.Location.Y;

                this.Height = FORM_HEIGHT_EXTENDED;
                this.Location = new Point(x, y - (FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));

                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_EXTENDED);
            }
            else
            {
                int x = this.Location.X;
                int y = this.Location.Y;

                this.Height = FORM_HEIGHT_COLLAPSED;
                this.Location = new Point(x, y + (FORM_HEIGHT_EXTENDED - FORM_HEIGHT_COLLAPSED));

                this.MinimumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
                this.MaximumSize = new Size(FORM_WIDTH, FORM_HEIGHT_COLLAPSED);
            }
        }

        //상품 리스트뷰 포맷 변경 Columns
        private void productGridView_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement is GridHeaderCellElement)
            {
                e.CellElement.BackColor = Color.LightGray;
            }
        }

        //상품 포장
        private void packProduct(string barcode)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                barcodeTextBox.Clear();

                trackingNumberTextBox.Focus();
                return;
            }

            //공백일 경우
            if (barcode == "")
            {
                initializeInputProductBarcode();
                return;
            }

            //전체 포장
            if (barcode == "2016090600001")
            {
                packAll();
                initializeInputProductBarcode();
                return;
            }

            //전체 취소
            if (barcode == "2016090600002")
            {
                unpackAll();
                initializeInputProductBarcode();
                return;
            }

            //촬영 종료 처리
            if (barcode == "2016090600005")
            {
                finishRecording(recording_tracking_number); 
                return;
            }

            //촬영 취소
            if (barcode == "2016090600006")
            {
                cancelRecording(); 
                return;
            }

            //포장 촬영 체크
            if (!GlobalValues.GlobalValue.Database.USE_SQLITE_DB && !GlobalValues.GlobalValue.Database.USE_LOCAL_DB && GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT - recording_count <= 0)
            {

                RadMessageBox.Show($"사용 가능한 촬영 횟수를 모두 사용하였습니다. ({GlobalValues.GlobalValue.Recording.MAX_PACKING_COUNT}회)", "알림", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            log.Debug($"상품바코드 : {barcode}");

            //송장 번호 바코드 스캔
            if (barcode == recording_tracking_number)
            {
                //건수 체크
                if (checkOrderToggleSwitch.Value)
                {
                    if (product_dt.Select("수량 > 0").Length > 0)
                    {
                        if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                        {
                            messageBoxTimeout("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }
                        else
                        {
                            RadMessageBox.Show("아직 포장이 완료되지 않은 주문이 존재 합니다.", "오류", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                        }

                        initializeInputProductBarcode();
                        return;
                    }
                    else
                    {
                        finishRecording(recording_tracking_number);
                        return;
                    }
                }
                else
                {
                    finishRecording(recording_tracking_number);
                    return;
                }
                
            }

            //DataTable 선택
            DataRow[] rows = product_dt.Select($"상품바코드 LIKE '%{barcode}'");

            log.Debug($"해당 상품바코드 상품수 : {rows.Length}");

            if ((GlobalValues.GlobalValue.WMS.ENABLE && GlobalValues.GlobalValue.WMS.USE) || (GlobalValues.GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                //상품 목록에 없음

                if (rows.Length == 0)
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout($"주문 리스트에 없는 상품입니다. ({barcode})", "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }
                    else
                    {
                        RadMessageBox.Show($"주문 리스트에 없는 상품입니다. ({barcode})", "포장", MessageBoxButtons.OK, RadMessageIcon.Error);
                    }

                    initializeInputProductBarcode();
                    return;
                }

                //DataTable 업데이트
                bool succeed = true;
                foreach (DataRow dr in rows)
                {
                    int index = product_dt.Rows.IndexOf(dr);
                    int p_qty = Convert.ToInt32(dr["포장"]);
                    int q_qty = Convert.ToInt32(dr["수량"]);

                    //수량이 0이 아니면 포장토 표시
                    if (q_qty > 0)
                    {
                        product_dt.Rows[index]["포장"] = p_qty + 1;
                        product_dt.Rows[index]["수량"] = q_qty - 1;
                        productGridView.CurrentRow = productGridView.Rows[index];
                        succeed = false;
                        _mediaFoundationNet.AddProductList(0, product_dt.Rows[index]["상품코드"].ToString(), product_dt.Rows[index]["상품명"].ToString(), 1);        
                        break;
                    }
                }

                //제품 수량 초과체크
                if (succeed)
                {
                    if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                    {
                        messageBoxTimeout($"이미 포장이 완료된 상품입니다. ({barcode})", "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }
                    else
                    {
                        RadMessageBox.Show($"이미 포장이 완료된 상품입니다. ({barcode})", "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    }

                    initializeInputProductBarcode();
                    return;
                }

                //강제 종료 체크
                if (GlobalValues.GlobalValue.Recording.USE_FINISH_WHEN_CHECK_ALL)
                {
                    if (product_dt.Select("수량 <> 0").Length == 0)
                    {
                        System.Threading.Thread.Sleep(1000);
                        finishRecording(recording_tracking_number);
                        return;
                    }
                }
            }
            //포장내역에 없는 제품
            else if (rows.Length == 0)
            {
                DataRow dr = product_dt.NewRow();
                dr["상품코드"] = "";
                dr["상품바코드"] = barcode;
                dr["상품명"] = barcode;
                dr["수량"] = 0;
                dr["포장"] = 1;

                //상품 DB 조회 여부
                if (GlobalValues.GlobalValue.Product.USE_PRODUCT_DB)
                {
                    DataRow[] rows1 = product_list_dt.Select($"barcode LIKE '%{barcode}'");

                    if (rows1.Count() > 0)
                    {
                        dr["상품코드"] = rows1[0]["code"];
                        dr["상품바코드"] = rows1[0]["barcode"];
                        dr["상품명"] = rows1[0]["name"];
                    }
                }

                product_dt.Rows.Add(dr);
                productGridView.BestFitColumns();
                productGridView.CurrentRow = productGridView.Rows[product_dt.Rows.Count - 1];

                if (dr["상품코드"].ToString() != "")
                {
                    _mediaFoundationNet.AddProductList(0, dr["상품코드"].ToString(), dr["상품명"].ToString(), 1);
                }
                else
                {
                    _mediaFoundationNet.AddProductList(2, dr["상품바코드"].ToString(), "", 1);
                }
            }
            else
            {
                int row_index = product_dt.Rows.IndexOf(rows[0]);
                int p_qty = Convert.ToInt32(rows[0]["포장"]);
                product_dt.Rows[row_index]["포장"] = p_qty + 1;
                productGridView.CurrentRow = productGridView.Rows[row_index];


                if (product_dt.Rows[row_index]["상품코드"].ToString() != "")
                {
                    _mediaFoundationNet.AddProductList(0, product_dt.Rows[row_index]["상품코드"].ToString(), product_dt.Rows[row_index]["상품명"].ToString(), 1);
                }
                else
                {
                    _mediaFoundationNet.AddProductList(2, product_dt.Rows[row_index]["상품바코드"].ToString(), "", 1);
                }
            }
            initializeInputProductBarcode();
        }

        //모든 상품 포장
        private void packAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;
            }
            else if ((GlobalValues.GlobalValue.WMS.ENABLE && GlobalValues.GlobalValue.WMS.USE) || (GlobalValues.GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {

                DataRowView rowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int row_index = product_dt.Rows.IndexOf(rowView.Row);
                int q_qty = Convert.ToInt32(product_dt.Rows[row_index]["수량"]);
                int p_qty = Convert.ToInt32(product_dt.Rows[row_index]["포장"]);

                product_dt.Rows[row_index]["수량"] = 0;
                product_dt.Rows[row_index]["포장"] = p_qty + q_qty;

                _mediaFoundationNet.AddProductList(0, product_dt.Rows[row_index]["상품코드"].ToString(), product_dt.Rows[row_index]["상품명"].ToString(), q_qty);

            }
        }

        //모든 상품 포장 헤제
        private void unpackAll()
        {
            if (product_dt.Rows.Count == 0)
            {
                return;

            }
            else if ((GlobalValues.GlobalValue.WMS.ENABLE && GlobalValues.GlobalValue.WMS.USE) || (GlobalValues.GlobalValue.Recording.USE_ORDER_DB && checkOrderToggleSwitch.Value))
            {
                //그리드에서 선택한 Row
                DataRowView rowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int row_index = product_dt.Rows.IndexOf(rowView.Row);
                int p_qty = System.Convert.ToInt32(product_dt.Rows[row_index]["포장"]);
                int q_qty = System.Convert.ToInt32(product_dt.Rows[row_index]["수량"]);

                product_dt.Rows[row_index]["수량"] = q_qty + p_qty;
                product_dt.Rows[row_index]["포장"] = 0;

                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[row_index]["상품코드"].ToString(), product_dt.Rows[row_index]["상품명"].ToString(), 0);

            }
            else
            {
                DataRowView rowView = (DataRowView)productGridView.CurrentRow.DataBoundItem;
                int row_index = product_dt.Rows.IndexOf(rowView.Row);

                _mediaFoundationNet.RemoveProductList(0, product_dt.Rows[row_index]["상품코드"].ToString(), product_dt.Rows[row_index]["상품명"].ToString(), 0);

                product_dt.Rows[row_index].Delete();

            }

        }

        //연동된 DB에서 상품정보 가져오기 (Local DB , MySQL DB 모두 대응)
        private void LoadPorductList()
        {
            string strSQL = $"SELECT * FROM product_list WHERE customer_id = '{GlobalValues.GlobalValue.Customer.ID}'";
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                SQLite sqLite = new SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                product_list_dt = sqLite.QueryEx(strSQL);
            }
            else
            {
                MySQL mySQL = new MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                product_list_dt = mySQL.QueryEx(strSQL);
            }
        }

        //SQL 문자열 리터럴 이스케이프 (SQLite / MySQL)
        private static string SqlText(string value)
        {
            if (value == null)
            {
                return "";
            }

            string escaped = value.Replace("'", "''");
            if (!GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                escaped = escaped.Replace("\\", "\\\\");
            }
            return escaped;
        }

        private void serialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                addSerialNumber(serialTextBox.Text);
            }
        }

        private void addSerialNumber(string serialNumber)
        {
            if (!_mediaFoundationNet.IsRecording)
            {
                serialTextBox.Clear();
                initializeInputTrackingNumber();
                return;
            }

            //중복 시리얼 체크
            if (serialCheckedDropDownList.Items.IndexOf(serialNumber) >= 0)
            {
                if (GlobalValues.GlobalValue.Screen.USE_AUTO_POPUP_CLOSE)
                {
                    messageBoxTimeout($"이미 등록된 시리얼 번호입니다. ({serialNumber})", "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                else
                {
                    RadMessageBox.Show($"이미 등록된 시리얼 번호입니다. ({serialNumber})", "포장", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }

                serialTextBox.Clear();
                initializeInputProductBarcode();
                return;
            }


            RadCheckedListDataItem item = new RadCheckedListDataItem();
            item.Text = serialNumber;
            item.Checked = true;
            serialCheckedDropDownList.Items.Add(item);

            _mediaFoundationNet.AddProductList(1, serialNumber, "", 1);

            serialTextBox.Clear();
            initializeInputProductBarcode();
        }

        //시리얼 목록 초기화
        private void initializeSerialList()
        {
            serialCheckedDropDownList.Items.Clear();
        }

        //시리얼 체크 해제
        private void serialCheckedDropDownList_ItemCheckedChanged(object sender, RadCheckedListDataItemEventArgs e)
        {
            if (!e.Item.Checked)
            {
                Timer timer = new Timer();
                timer.Interval = 10;
                timer.Tick += (s, args) =>
                {
                    serialCheckedDropDownList.Items.Remove(e.Item);
                    timer.Stop();
                };
                timer.Start();

                _mediaFoundationNet.RemoveProductList(1, e.Item.Text, "", 1);
            }
        }

        //동영상 파일 크기 체크
        private int MediaSize(string file)
        {
            int fileInfo = 0;
            string file_path = $"{GlobalValues.GlobalValue.Recording.SAVE_PATH}\\{file}";
            if (System.IO.File.Exists(file_path))
            {
                fileInfo = Convert.ToInt32(Math.Ceiling((double)new System.IO.FileInfo(file_path).Length / 1024)); //파일크기 (KB)
            }
            return fileInfo;
        }

        //동영상 파일 길이 체크
        private string MediaDuration(string file)
        {
            string length = "00:00:00";
            string file_path = $"{GlobalValues.GlobalValue.Recording.SAVE_PATH}\\{file}";
            if (System.IO.File.Exists(file_path))
            {
                Double nanoseconds;
                Double.TryParse(Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(file_path)
                                           .Properties.System.Media.Duration.Value.ToString(),
                                            out nanoseconds);

                int seconds = Convert.ToInt32(Math.Truncate(nanoseconds * .0001 / 1000));
                int Ss = (seconds % 60); //초
                int Mi = ((seconds / 60) % 60); //분
                int Hh = (((seconds / 60) / 60) % 24); //시
                length = String.Format("{0:D2}:{1:D2}:{2:D2}", Hh, Mi, Ss);
            }
            return length;
        }

        private async Task<TaskResult> InitializeEdgeBrowser()
        {
            TaskResult result = new TaskResult();

            var retry_count = 2;
            try
            {
                for (var i = 0; i < retry_count; i++)
                {
                    var task = wms_type.GetMethod("CheckEdgeBrowser").Invoke(wms_object, null);
                    var test_type = wms_assembly.GetType(GlobalValues.GlobalValue.WMS.CODE + ".TaskResult");
                    var task_generic = typeof(Task<>).MakeGenericType(test_type);
                    dynamic task_result = Convert.ChangeType(task, task_generic);

                    dynamic output = await task_result;
                    result.Success = (bool)test_type.GetProperty("Success").GetValue(output);
                    result.Message = (string)test_type.GetProperty("Message").GetValue(output);

                    if (result.Success)
                    {
                        break;
                    }
                    log.Debug($"InitializeEdgeBrowser2 : {result.Success}({result.Message})");

                    var path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    log.Debug($"{path}\\IxnoRiaEdge.exe");
                    var new_process = new Process
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            FileName = $"{path}\\IxnoRiaEdge.exe",
                            UseShellExecute = true
                        }
                    };
                    new_process.Start();
                    new_process.WaitForExit();
                }
            }
            catch (Exception e)
            {
                result.Success = false;
                result.Message = e.Message;
            }

            log.Debug($"InitializeEdgeBrowser 결과 : 성공{result.Success}({result.Message})");

            return result;
        }

        //WMS 주문 가져오기 (비동기)
        private async Task<string> OrderListAsync(string trackingNumber)
        {
            var task = wms_type.GetMethod("OrderList").Invoke(wms_object, new object[] { IxnoRia.GlobalValues.GlobalValue.WMS.ID, trackingNumber });

            string result = "";

            var task2 = task as Task<string>;
            if (task2 != null)
            {
                result = await task2;
            }

            log.Debug(result);

            return result;
        }

        //WMS 업데이트 (비동기)
        private async Task<TaskResult> UpdateAsync(string updateJson)
        {
            log.Debug($"WebUpdate : {updateJson}");
            TaskResult result = new TaskResult();
            var task = wms_type.GetMethod("Update").Invoke(wms_object, new object[] { updateJson });
            var test_type = wms_assembly.GetType(GlobalValues.GlobalValue.WMS.CODE + ".TaskResult");
            var task_generic = typeof(Task<>).MakeGenericType(test_type);
            dynamic task_result = Convert.ChangeType(task, task_generic);

            dynamic output = await task_result;
            result.Success = (bool)test_type.GetProperty("Success").GetValue(output);
            result.Message = (string)test_type.GetProperty("Message").GetValue(output);
            log.Debug($"WebUpdate RESPOSE : {result.Success}-{result.Message}");

            return result;
        }

        //WMS 주문 가져오기 (동기)
        private string OrderList(string trackingNumber)
        {
            var task = wms_type.GetMethod("OrderList").Invoke(wms_object, new object[] { IxnoRia.GlobalValues.GlobalValue.WMS.ID, trackingNumber });

            log.Debug(task.ToString());

            return task.ToString();
        }



        //WMS 업데이트 (동기)
        private TaskResult Update(string updateJson)
        {
            log.Debug(updateJson);
            dynamic task = wms_type.GetMethod("Update").Invoke(wms_object, new object[] { updateJson });
            TaskResult result = new TaskResult();

            if (task == null)
            {
                result.Success = false;
                result.Message = "업데이트 응답이 없습니다.";
                return result;
            }

            try
            {
                result.Success = task.Success;
                result.Message = task.Message;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.Message = e.Message;
            }
            return result;
        }




        private delegate void SetUsedStorageSizeCallBack(bool warning, bool error, string text, int usedSizePercent);


        public class TaskResult
        {
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
        }

        public class Updates
        {
            public string Type { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";

            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";
            public string Serial { get; set; } = "";
            public Customer customer { get; set; }
            public Video video { get; set; }

        }

        public class Video
        {
            public string RecordingTime { get; set; } = "";
            public string File { get; set; } = "";
            public int Size { get; set; }
            public string Length { get; set; } = "";
            public string Url { get; set; } = "";

        }


        public class Orders
        {
            public Customer Customer { get; set; }
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";
            public string OrderTime { get; set; } = "";
            public string OrderNumber { get; set; } = "";
            public string ConfirmNumber { get; set; } = "";
            public string Market { get; set; } = "";

            public string Carrier { get; set; } = "";
            public string TrackingNumber { get; set; } = "";

            public List<Products> Product { get; set; }
        }

        public class Customer
        {
            public string Name { get; set; } = "";
            public string Phone { get; set; } = "";
            public string Address { get; set; } = "";
            public string Memo { get; set; } = "";
        }

        public class Products
        {
            public string OrderNumber { get; set; } = "";
            public string Code { get; set; } = "";
            public string Number { get; set; } = "";
            public string Barcode { get; set; } = "";
            public string Name { get; set; } = "";
            public string Option { get; set; } = "";
            public int Quantity { get; set; }
        }

    }

}
