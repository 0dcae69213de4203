/*
 * Turns a finished recording {SAVE_PATH}\{tracking number}.avi into an mp4 by running ffmpeg.
 * Files are handled one at a time on the single worker thread that FileQueue starts from Add.
 * ProcessFile writes to a .part file first. It renames that file to .mp4 only after ffmpeg exits
 * with 0 and leaves a non-empty file, and then deletes the avi. When video sync is on, it copies
 * the mp4 through FileSync.Copy on the same thread. OnStart and OnFinish pass FileQueue's start
 * and finish notices on to the two public events.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using IxnoRia.Common;
using IxnoRia.GlobalValues;

namespace IxnoRia.Camera
{
    /// <summary>
    /// 녹화가 끝난 {SAVE_PATH}\{송장번호}.avi 를 {송장번호}.mp4 (packing_record.file_name) 로 압축한다.
    /// 작업 스레드 하나가 Add 된 순서대로 압축 프로그램 (ffmpeg) 을 돌리고, 성공하면 avi 를 지운다.
    /// 동영상 싱크를 쓰면 (Recording.USE_VIDEO_SYNC) 만든 mp4 를 싱크 폴더로 복사한다.
    /// </summary>
    public class Compressor : FileQueue
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>압축 프로그램</summary>
        private const string COMPRESSOR = "ffmpeg";

        public delegate void StartCompressorEvent();
        public delegate void FinishCompressorEvent();
        public event StartCompressorEvent startCompressorEvent;
        public event FinishCompressorEvent finishCompressorEvent;

        public Compressor()
        {
            ((log4net.Repository.Hierarchy.Logger)log.Logger).Level = GlobalValue.Logging.LOG_LEVEL;
        }

        protected override void ProcessFile(string trackingNumber)
        {
            // LocalPath turns '\' into this system's separator and makes the path absolute; the
            // tracking number becomes the file stem.
            string avi = LocalPath(Path.Combine(GlobalValue.Recording.SAVE_PATH, trackingNumber + ".avi"));
            string mp4 = Path.ChangeExtension(avi, ".mp4");
            string part = mp4 + ".part";

            if (!File.Exists(avi))
            {
                log.Error(string.Format("압축할 파일이 없습니다 : {0}", avi));
                return;
            }

            // 압축중인 파일은 .part 로 두었다가 성공하면 mp4 로 이름을 바꾼다.
            ProcessStartInfo psi = new ProcessStartInfo(COMPRESSOR)
            {
                Arguments = string.Format("-hide_banner -loglevel error -nostdin -y -i \"{0}\" -c:a aac -c:v libx264 -preset veryfast -crf 28 -pix_fmt yuv420p -movflags +faststart -f mp4 \"{1}\"", avi, part),
                UseShellExecute = false,
                RedirectStandardError = true,
                CreateNoWindow = true
            };

            string error;
            int exitCode;
            using (Process compressor = Process.Start(psi))
            {
                // Standard error is read to the end before WaitForExit, so ffmpeg cannot stall on
                // a full pipe while this thread waits for it.
                error = compressor.StandardError.ReadToEnd();
                compressor.WaitForExit();
                exitCode = compressor.ExitCode;
            }

            // A nonzero exit code, a missing .part or an empty .part each count as failure, and
            // the avi is left in place.
            if (exitCode != 0 || !File.Exists(part) || new FileInfo(part).Length == 0)
            {
                log.Error(string.Format("동영상 압축 실패 ({0}) : {1}", avi, error.Trim()));
                if (File.Exists(part))
                {
                    File.Delete(part);
                }
                return;
            }

            // File.Move does not overwrite, so an mp4 already there with this name is deleted
            // first.
            if (File.Exists(mp4))
            {
                File.Delete(mp4);
            }
            File.Move(part, mp4);
            File.Delete(avi);
            log.Info(string.Format("동영상 압축 완료 : {0}", mp4));

            if (GlobalValue.Recording.USE_VIDEO_SYNC)
            {
                // Copy runs on this worker thread, so the next queued file waits for it. Its false
                // result is only logged inside Copy, and exceptions from it reach FileQueue.Work,
                // which logs them.
                FileSync.Copy(Path.GetFileName(mp4));
            }
        }

        protected override void OnStart()
        {
            startCompressorEvent?.Invoke();
        }

        protected override void OnFinish()
        {
            finishCompressorEvent?.Invoke();
        }
    }
}
