using System.Windows.Forms;

namespace IxnoRia.Camera
{
    /// <summary>
    /// PreviewForm, UnpackingRecordForm 의 캡처 엔진 : PreviewCapture_smarttee 와 같고, PreviewForm 이 부르는
    /// _ffmpeg / _VMR9 이름도 같은 일을 한다 (프리뷰는 VMR-9, 녹화는 AVI 파일).
    /// </summary>
    class PreviewCapture : PreviewCapture_smarttee
    {
        public void startPreview_ffmpeg(Control winPanel)
        {
            startPreview(winPanel);
        }

        public void startCapture_ffmpeg(string trackingNumber, string fileName)
        {
            startCapture(trackingNumber, fileName);
        }

        public void stopCapture_ffmpeg()
        {
            stopCapture();
        }

        public void UpdateVideo_VMR9(Control winPanel)
        {
            UpdateVideo(winPanel);
        }
    }
}
