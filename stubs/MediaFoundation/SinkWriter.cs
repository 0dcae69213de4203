// Stand-in for MediaFoundation.Net (the Media Foundation sink writer): one video stream of RGB32 frames, encoded by
// Debian's ffmpeg (H.264 with libx264 when ffmpeg has it, else MPEG-4 part 2) into the file named at creation;
// the container follows the file's extension, as with the real sink writer.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using MediaFoundation.Misc;
using MediaFoundation.ReadWrite;

namespace MediaFoundation
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    internal class FfmpegSinkWriter : IMFSinkWriter
    {
        private static readonly Lazy<bool> hasLibx264 = new Lazy<bool>(() => Run("-hide_banner -encoders").Contains(" libx264 "));

        private readonly string path;
        private MediaTypeObject output, input;
        private int width, height, fpsNum, fpsDen;
        private Process ffmpeg;
        private readonly StringBuilder errors = new StringBuilder();
        private long framesWritten;

        internal FfmpegSinkWriter(string url)
        {
            // Windows-style paths ("D:\video\123.mp4" on a Unix box: "/data\123.mp4") are given to ffmpeg with '/'.
            path = Path.DirectorySeparatorChar == '/' ? url.Replace('\\', '/') : url;
        }

        public HResult AddStream(IMFMediaType pTargetMediaType, out int pdwStreamIndex)
        {
            pdwStreamIndex = 0;
            MediaTypeObject type = MFExtern.FromCom<MediaTypeObject>(pTargetMediaType);
            // A second AddStream call fails with MF_E_INVALIDREQUEST, because this writer keeps
            // one stream at index 0. The real sink writer accepts several streams and numbers them
            // in order.
            if (output != null || ffmpeg != null)
            {
                return HResult.MF_E_INVALIDREQUEST;
            }
            if (type == null || type.GetGuid(MFAttributesClsid.MF_MT_MAJOR_TYPE) != MFMediaType.Video || type.GetGuid(MFAttributesClsid.MF_MT_SUBTYPE) != MFMediaType.H264)
            {
                return HResult.MF_E_INVALIDMEDIATYPE;
            }
            type.GetSize(MFAttributesClsid.MF_MT_FRAME_SIZE, out width, out height);
            type.GetSize(MFAttributesClsid.MF_MT_FRAME_RATE, out fpsNum, out fpsDen);
            if (width <= 0 || height <= 0 || fpsNum <= 0 || fpsDen <= 0)
            {
                return HResult.MF_E_INVALIDMEDIATYPE;
            }
            output = type;
            return HResult.S_OK;
        }

        public HResult SetInputMediaType(int dwStreamIndex, IMFMediaType pInputMediaType, IMFAttributes pEncodingParameters)
        {
            MediaTypeObject type = MFExtern.FromCom<MediaTypeObject>(pInputMediaType);
            if (output == null || dwStreamIndex != 0)
            {
                return HResult.MF_E_INVALIDSTREAMNUMBER;
            }
            if (type == null || type.GetGuid(MFAttributesClsid.MF_MT_SUBTYPE) != MFMediaType.RGB32)
            {
                return HResult.MF_E_INVALIDMEDIATYPE;
            }
            type.GetSize(MFAttributesClsid.MF_MT_FRAME_SIZE, out int w, out int h);
            if (w != width || h != height)
            {
                // The stand-in does not scale.
                return HResult.MF_E_INVALIDMEDIATYPE;
            }
            // pEncodingParameters is ignored here, whereas the real sink writer passes these
            // attributes to its encoder. Only the output type's MF_MT_AVG_BITRATE reaches ffmpeg,
            // at BeginWriting.
            input = type;
            return HResult.S_OK;
        }

        public HResult BeginWriting()
        {
            if (input == null || ffmpeg != null)
            {
                return HResult.MF_E_INVALIDREQUEST;
            }
            int bitrate = output.GetInt(MFAttributesClsid.MF_MT_AVG_BITRATE);
            string codec = hasLibx264.Value ? "libx264 -preset veryfast" : "mpeg4";
            // RGB32 frames are top-down BGRX rows, width * 4 bytes each (no MF_MT_DEFAULT_STRIDE is set).
            string args = string.Format("-hide_banner -loglevel error -y -f rawvideo -pix_fmt bgra -s {0}x{1} -framerate {2}/{3} -i - -c:v {4}{5} -pix_fmt yuv420p \"{6}\"",
                width, height, fpsNum, fpsDen, codec, bitrate > 0 ? " -b:v " + bitrate : "", path);
            ffmpeg = new Process { StartInfo = new ProcessStartInfo("ffmpeg", args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true } };
            ffmpeg.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
            try
            {
                ffmpeg.Start();
                ffmpeg.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                errors.Append(ex.Message);
                ffmpeg = null;
                return HResult.E_FAIL;
            }
            return HResult.S_OK;
        }

        public HResult WriteSample(int dwStreamIndex, IMFSample pSample)
        {
            Sample sample = MFExtern.FromCom<Sample>(pSample);
            if (ffmpeg == null)
            {
                return HResult.MF_E_INVALIDREQUEST;
            }
            if (dwStreamIndex != 0 || sample == null)
            {
                return HResult.E_INVALIDARG;
            }
            byte[] frame = sample.ToArray();
            if (frame.Length != width * height * 4)
            {
                return HResult.MF_E_BUFFERTOOSMALL;
            }
            // ffmpeg gets a constant frame rate: the frame fills every frame slot up to its time stamp, so gaps
            // keep the clock, and a frame whose slot is already written is dropped.
            long slot = (long)Math.Round(sample.Time / 1e7 * fpsNum / fpsDen);
            // At 30/1 fps, a sample time of 1,000,000 (100 ns units, 0.1 s) gives slot 3. If
            // framesWritten is 0, the same frame is written four times, for slots 0 to 3, and a
            // later sample that also rounds to slot 3 writes nothing.
            try
            {
                for (; framesWritten <= slot; framesWritten++)
                {
                    ffmpeg.StandardInput.BaseStream.Write(frame, 0, frame.Length);
                }
            }
            catch (IOException)
            {
                return HResult.E_FAIL;
            }
            return HResult.S_OK;
        }

        public HResult Finalize_()
        {
            if (ffmpeg == null)
            {
                return HResult.MF_E_INVALIDREQUEST;
            }
            try
            {
                ffmpeg.StandardInput.Close();
            }
            catch (IOException)
            {
            }
            ffmpeg.WaitForExit();
            int exitCode = ffmpeg.ExitCode;
            ffmpeg.Dispose();
            if (exitCode != 0)
            {
                Console.Error.WriteLine("ffmpeg ({0}): {1}", path, errors);
                return HResult.E_FAIL;
            }
            return HResult.S_OK;
        }

        private static string Run(string args)
        {
            try
            {
                using (Process p = Process.Start(new ProcessStartInfo("ffmpeg", args) { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    string text = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return text;
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
