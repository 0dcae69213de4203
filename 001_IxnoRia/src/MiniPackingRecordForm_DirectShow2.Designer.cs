namespace IxnoRia
{
    partial class MiniPackingRecordForm_DirectShow2
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel viewPanel;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadTextBox trackingNumberTextBox;
        private Telerik.WinControls.UI.RadButton cancelButton;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton recordingButton;
        private Telerik.WinControls.UI.RadLabel InProcessingLabel;
        private Telerik.WinControls.UI.RadLabel recordingLabel;
        private Telerik.WinControls.UI.RadLabel resolutionLabel;
        private Telerik.WinControls.UI.RadLabel cameraLabel;
        private Telerik.WinControls.UI.RadStatusStrip radStatusStrip1;
        private Telerik.WinControls.UI.RadLabelElement statusLabelElement;
        private Telerik.WinControls.UI.RadLabelElement warningLabelElement;
        private Telerik.WinControls.UI.RadLabelElement errorLabelElement;
        private Telerik.WinControls.UI.RadToggleSwitch checkOrderToggleSwitch;
        private Telerik.WinControls.Themes.Office2013LightTheme office2013LightTheme1;
        private Telerik.WinControls.UI.RadLabel oderSyncLabel;
        private Telerik.WinControls.UI.RadLabel customerNameLabel;
        private Telerik.WinControls.UI.RadLabelElement helpLabelElement;
        private Telerik.WinControls.UI.CommandBarSeparator commandBarSeparator1;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox barcodeTextBox;
        private Telerik.WinControls.UI.RadGridView productGridView;
        private Telerik.WinControls.UI.RadPanel radPanel3;
        private Telerik.WinControls.UI.RadPanel radPanel4;
        private Telerik.WinControls.UI.RadCheckedDropDownList serialCheckedDropDownList;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox serialTextBox;
    }
}
